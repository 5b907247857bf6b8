using System;
using UnityEngine;

[Serializable]
public partial class SoundEffetc : MonoBehaviour
{
	public SoundEffetc ()
	{
		// Collisions at relative speed 50 or more play at volume 0, and those at 4 or less play at
		// volume 1.
		soundMaxMagnitude = 50;
		soundMinMagnitude = 4;
	}
	
	public virtual void OnCollisionEnter (Collision collision)
	{
		// Because the range runs from max to min, the result falls as speed rises. For example,
		// speed 27 gives (27-50)/(4-50) = 0.5, and the result is clamped to 0..1.
		float normalisedCollisionSpeed = Mathf.InverseLerp (soundMaxMagnitude, soundMinMagnitude, collision.relativeVelocity.magnitude);
		
		audio.volume = normalisedCollisionSpeed;
		audio.Play ();
	}

	public virtual void Main() {}
}
