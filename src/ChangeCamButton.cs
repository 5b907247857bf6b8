/*
 * Flips Launch.cameraUp when this object's collider is clicked, switching the camera between its
 * two views.
 */
using UnityEngine;
using System;

[Serializable]
public partial class ChangeCamButton : MonoBehaviour
{
	public Launch launchScript;

	public virtual void OnMouseDown ()
    {
        if(!launchScript.cameraUp) launchScript.cameraUp = true;

        else    
            launchScript.cameraUp = false;
    }
}
