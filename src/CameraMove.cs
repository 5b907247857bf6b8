/*
 * Each frame, moves this camera a tenth of the way toward one of two target points and turns it a
 * tenth of the way toward facing the table target. Launch.cameraUp picks the point: the high one
 * when set, the low one otherwise. Start finds all three targets by name, so objects with those
 * names must exist before Update runs.
 */
using UnityEngine;
using System;

[Serializable]
public partial class CameraMove : MonoBehaviour
{
	public Transform targetCameraUp;
	public Transform targetCamera;
	public Transform targetTapis;
	public Vector3 to;
	public Launch launchScript;

	public virtual void Start ()
	{
		targetCameraUp = GameObject.Find("CamTargetUp").transform;
		targetCamera = GameObject.Find ("CamTarget").transform;
		targetTapis = GameObject.Find ("TapisTarget").transform;
	}
	
	public virtual void Update ()
	{
		if(!launchScript.cameraUp)
        {
            to = targetTapis.transform.position - transform.position;
            // A fixed factor of 0.1 per frame closes 10% of the remaining gap each frame, so the
            // motion slows as it arrives: a gap of 10 becomes 9, then 8.1.
            transform.position = Vector3.Lerp(transform.position, targetCamera.position, 0.1f);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(to), 0.1f);
        }

        else
        {
            to = targetTapis.transform.position - transform.position;
            transform.position = Vector3.Lerp(transform.position, targetCameraUp.position, 0.1f);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(to), 0.1f);
        }
        
    }
}
