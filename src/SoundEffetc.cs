using System;
using UnityEngine;

[Serializable]
public partial class SoundEffetc : MonoBehaviour
{
	public float soundMaxMagnitude;
	public float soundMinMagnitude;

	public SoundEffetc ()
	{
		// Collisions at relative speed 4 or less play at volume 0, and those at 50 or more play at
		// volume 1.
		soundMaxMagnitude = 50;
		soundMinMagnitude = 4;
	}
	
	public virtual void OnCollisionEnter (Collision collision)
	{
		// The range runs from min to max, so the result rises with the speed. For example,
		// speed 27 gives (27-4)/(50-4) = 0.5, and the result is clamped to 0..1.
		float normalisedCollisionSpeed = Mathf.InverseLerp (soundMinMagnitude, soundMaxMagnitude, collision.relativeVelocity.magnitude);
		
		audio.volume = normalisedCollisionSpeed;
		audio.Play ();
	}
}
