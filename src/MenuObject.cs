using UnityEngine;
using System;

[Serializable]
public class MenuObject : MonoBehaviour
{
	// The number of dice chosen in the menu scene.
	public static int SelectedDice;
}
