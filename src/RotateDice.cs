/*
 * Spins its object each frame at 50 degrees per second about its own Y axis and 50 degrees per
 * second about the world X axis.
 */
using UnityEngine;
using System;

[Serializable]
public class RotateDice : MonoBehaviour
{
	public virtual void Start ()
	{
	
	}
	
	public virtual void Update ()
	{
		transform.Rotate(new Vector3(0, 50, 0) * Time.deltaTime);
		transform.Rotate(new Vector3(50, 0, 0) * Time.deltaTime, Space.World);
	}
}
