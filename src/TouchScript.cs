/*
 * Mouse presses on this object's collider toggle a static flag.
 */
using UnityEngine;

[System.Serializable]
public partial class TouchScript : MonoBehaviour {

    /// <summary>
    /// Shared by every instance, so any instance's click flips it.
    /// </summary>
    public static bool isSelect = false;

    public void OnMouseDown()
    {
        if (isSelect == false)
            isSelect = true;
        else
            isSelect = false;
    }
}
