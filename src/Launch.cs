/*
 * Runs the dice scene. Start logs the screen view, finds the scene markers by name and caches
 * their positions, then places as many dice as MenuObject.SelectedDice asks for (1 to 6) at fixed
 * rest points. OnGUI draws three buttons: throw, camera toggle, and return to scene 0. A throw
 * schedules the DisparitionDice steps and then DestroyDice. DestroyDice clears the old dice and
 * calls RelanceDice, which logs an analytics event and schedules staggered LaunchDice calls. Each
 * LaunchDice spawns a die at the launch point and pushes it toward the table; the desInstantiate
 * fields hold the current die of each slot across all these steps.
 */
using UnityEngine;
using System;

[Serializable]
public partial class Launch : MonoBehaviour
{
	/// <summary>
	/// Read once in Start; OnGUI sizes and places every button from these, so a later resolution
	/// change is not reflected.
	/// </summary>
	public int widthScreen;
	public int heightScreen;
	public GameObject LaunchDice;
	public GameObject Tapis;
	public GameObject CibleTapis;
	public GameObject posStartLaunch;
	public GameObject posStart1;
	public GameObject posStart2;
	public GameObject posStart3;
	public GameObject posStart4;
	public GameObject posStart5;
	public GameObject posStart6;
	/// <summary>
	/// One slot per die. Start and LaunchDiceN fill them; DisparitionDiceN and DestroyDice skip
	/// slots that are null.
	/// </summary>
	public GameObject desInstantiate1;
	public GameObject desInstantiate2;
	public GameObject desInstantiate3;
	public GameObject desInstantiate4;
	public GameObject desInstantiate5;
	public GameObject desInstantiate6;
	// The die prefab, set in the scene.
	public GameObject Dice;
	/// <summary>
	/// Copied from the marker objects in Start, so moving a marker afterwards does not change where
	/// dice appear.
	/// </summary>
	public Vector3 vPosStartPoint;
	public Vector3 vPosStart1;
	public Vector3 vPosStart2;
	public Vector3 vPosStart3;
	public Vector3 vPosStart4;
	public Vector3 vPosStart5;
	public Vector3 vPosStart6;
	/// <summary>
	/// Not normalised: its length scales every launch force, so moving the table target farther
	/// from the prefab throws harder.
	/// </summary>
	public Vector3 TapisDirection;
	/// <summary>
	/// Updated only while cameraUp is false, so during the high view it keeps the last low-view
	/// position.
	/// </summary>
	public Vector3 posCamera;
	// The high camera view when set; CameraMove and ChangeCamButton read it.
	public bool cameraUp;
	public Texture boutonLaunchTexture;
	public Texture boutonCameraTexture;
	public Texture boutonReturnTexture;
	public GoogleAnalyticsV3 googleAnalytics;

	public virtual void Start ()
	{
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("Dice Scene"));
        widthScreen = Screen.width;
		heightScreen = Screen.height;
		LaunchDice = GameObject.Find ("LaunchButton");
		Tapis = GameObject.Find ("Tapis");
		CibleTapis = GameObject.Find ("TapisTarget");
		posStartLaunch = GameObject.Find ("PointStartLaunch");
		posStart1 = GameObject.Find ("PointStart1");
		posStart2 = GameObject.Find ("PointStart2");
		posStart3 = GameObject.Find ("PointStart3");
		posStart4 = GameObject.Find ("PointStart4");
		posStart5 = GameObject.Find ("PointStart5");
		posStart6 = GameObject.Find ("PointStart6");
		vPosStartPoint = posStartLaunch.transform.position;
		vPosStart1 = posStart1.transform.position;
		vPosStart2 = posStart2.transform.position;
		vPosStart3 = posStart3.transform.position;
		vPosStart4 = posStart4.transform.position;
		vPosStart5 = posStart5.transform.position;
		vPosStart6 = posStart6.transform.position;
		
		// Taken from the prefab's own position, not from the launch point; with the prefab at
		// (0,0,0) and the target at (0,0,5) this is (0,0,5).
		TapisDirection = CibleTapis.transform.position - Dice.transform.position;

        // Only the values 1 to 6 place dice, each putting that many at PointStart1 up to
        // PointStartN; any other value places none.
        if (MenuObject.SelectedDice == 1)
				desInstantiate1 = (GameObject)Instantiate (Dice, vPosStart1, Dice.transform.rotation);
		if (MenuObject.SelectedDice == 2) 
		{
				desInstantiate1 = (GameObject)Instantiate (Dice, vPosStart1, Dice.transform.rotation);
				desInstantiate2 = (GameObject)Instantiate (Dice, vPosStart2, Dice.transform.rotation);
			}
		if (MenuObject.SelectedDice == 3) 
		{
				desInstantiate1 = (GameObject)Instantiate (Dice, vPosStart1, Dice.transform.rotation);
				desInstantiate2 = (GameObject)Instantiate (Dice, vPosStart2, Dice.transform.rotation);
				desInstantiate3 = (GameObject)Instantiate (Dice, vPosStart3, Dice.transform.rotation);
			}
		if (MenuObject.SelectedDice == 4) 
		{
				desInstantiate1 = (GameObject)Instantiate (Dice, vPosStart1, Dice.transform.rotation);
				desInstantiate2 = (GameObject)Instantiate (Dice, vPosStart2, Dice.transform.rotation);
				desInstantiate3 = (GameObject)Instantiate (Dice, vPosStart3, Dice.transform.rotation);
				desInstantiate4 = (GameObject)Instantiate (Dice, vPosStart4, Dice.transform.rotation);
			}
		if (MenuObject.SelectedDice == 5) 
		{
				desInstantiate1 = (GameObject)Instantiate (Dice, vPosStart1, Dice.transform.rotation);
				desInstantiate2 = (GameObject)Instantiate (Dice, vPosStart2, Dice.transform.rotation);
				desInstantiate3 = (GameObject)Instantiate (Dice, vPosStart3, Dice.transform.rotation);
				desInstantiate4 = (GameObject)Instantiate (Dice, vPosStart4, Dice.transform.rotation);
				desInstantiate5 = (GameObject)Instantiate (Dice, vPosStart5, Dice.transform.rotation);
			}
		if (MenuObject.SelectedDice == 6) 
		{
				desInstantiate1 = (GameObject)Instantiate (Dice, vPosStart1, Dice.transform.rotation);
				desInstantiate2 = (GameObject)Instantiate (Dice, vPosStart2, Dice.transform.rotation);
				desInstantiate3 = (GameObject)Instantiate (Dice, vPosStart3, Dice.transform.rotation);
				desInstantiate4 = (GameObject)Instantiate (Dice, vPosStart4, Dice.transform.rotation);
				desInstantiate5 = (GameObject)Instantiate (Dice, vPosStart5, Dice.transform.rotation);
				desInstantiate6 = (GameObject)Instantiate (Dice, vPosStart6, Dice.transform.rotation);
			}
	}
	
	public virtual void Update ()
	{
		// Found by name every frame; a scene without an object named "Camera" fails here.
		GameObject Camera = GameObject.Find ("Camera");
		if(!cameraUp)
            posCamera = Camera.transform.position;
	}
	
	public virtual void OnGUI ()
	{
		// Integer percentages of the width: at width 1000 the throw button is 70 px square and the
		// margin is 20 px, so it sits at x = 1000 - 90 = 910 and y = height - 90.
		int buttonLaunchSize = widthScreen * 7 / 100;

		int buttonCameraSize = widthScreen * 2 / 100;
		
		// GUI.Button is evaluated first, so the click is consumed even when TouchScript.isSelect
		// blocks the throw or a DestroyDice is still pending.
		if (GUI.Button (new Rect (widthScreen  - ( buttonLaunchSize + buttonCameraSize ), heightScreen  - ( buttonLaunchSize + buttonCameraSize), buttonLaunchSize, buttonLaunchSize), boutonLaunchTexture) && !TouchScript.isSelect && !IsInvoking("DestroyDice"))
        {
            // Re-throw sequence: colliders switch off one die every 0.05 s so the old dice drop
            // through the table, all dice are destroyed at 1 s, and DestroyDice then calls
            // RelanceDice to throw fresh ones. A press within that second is ignored, so two
            // throws never overlap.
            Invoke("DisparitionDice1", 0);
            Invoke("DisparitionDice2", 0.05f);
            Invoke("DisparitionDice3", 0.1f);
            Invoke("DisparitionDice4", 0.15f);
            Invoke("DisparitionDice5", 0.2f);
            Invoke("DisparitionDice6", 0.25f);

            Invoke("DestroyDice", 1);
        }

		// Bottom-left, same size and margin as the throw button; toggles cameraUp the same way
		// ChangeCamButton does.
		if (GUI.Button (new Rect (buttonCameraSize, heightScreen  - ( buttonLaunchSize + buttonCameraSize), buttonLaunchSize, buttonLaunchSize), boutonCameraTexture))
        {
            if (!cameraUp)
            {
                cameraUp = true;
            }

            else
            {
                cameraUp = false;
            }
        }

        // Top-left corner; loads the scene at build index 0.
        if (GUI.Button(new Rect(buttonCameraSize, buttonCameraSize, buttonLaunchSize, buttonLaunchSize), boutonReturnTexture))
            Application.LoadLevel(0);

    }
	
	/// <summary>
	/// Logs one analytics event labelled by the dice count, then schedules LaunchDice1 up to
	/// LaunchDiceN at small delays so the dice leave the shared launch point one after another. For
	/// two dice the second waits 0.15 s; for three or more the steps are 0.1, 0.15, 0.2, 0.25 and
	/// 0.3 s.
	/// </summary>
	public virtual void RelanceDice ()
	{
		if (MenuObject.SelectedDice == 1)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pressed Button").SetEventAction("Launch Dice").SetEventLabel("One dice"));
            Invoke ("LaunchDice1", 0);
        }
		
		if (MenuObject.SelectedDice == 2)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pressed Button").SetEventAction("Launch Dice").SetEventLabel("Two Dice"));
            Invoke ("LaunchDice1", 0);
            Invoke ("LaunchDice2", 0.15f);
        }
		
		if (MenuObject.SelectedDice == 3)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pressed Button").SetEventAction("Launch Dice").SetEventLabel("Three"));
						Invoke ("LaunchDice1", 0);
						Invoke ("LaunchDice2", 0.1f);
						Invoke ("LaunchDice3", 0.15f);
        }
		
		if (MenuObject.SelectedDice == 4)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pressed Button").SetEventAction("Launch Dice").SetEventLabel("Four"));
            Invoke ("LaunchDice1", 0);
						Invoke ("LaunchDice2", 0.1f);
						Invoke ("LaunchDice3", 0.15f);
						Invoke ("LaunchDice4", 0.2f);
        }
		
		if (MenuObject.SelectedDice == 5)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pressed Button").SetEventAction("Launch Dice").SetEventLabel("Five"));
            Invoke("LaunchDice1", 0);
            Invoke("LaunchDice2", 0.1f);
            Invoke("LaunchDice3", 0.15f);
            Invoke("LaunchDice4", 0.2f);
            Invoke("LaunchDice5", 0.25f);
        }
		
		if (MenuObject.SelectedDice == 6) 
		{
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pressed Button").SetEventAction("Launch Dice").SetEventLabel("Six"));
            Invoke ("LaunchDice1", 0);
						Invoke ("LaunchDice2", 0.1f);
						Invoke ("LaunchDice3", 0.15f);
						Invoke ("LaunchDice4", 0.2f);
						Invoke ("LaunchDice5", 0.25f);
						Invoke ("LaunchDice6", 0.3f);
		}
	}
	
	/// <summary>
	/// The null checks skip slots never filled for the current count; Unity's == also treats
	/// already destroyed objects as null.
	/// </summary>
	public virtual void DestroyDice ()
	{
		if(desInstantiate1 != null)
			Destroy (desInstantiate1);
		if(desInstantiate2 != null)
			Destroy (desInstantiate2);
		if(desInstantiate3 != null)
			Destroy (desInstantiate3);
		if(desInstantiate4 != null)
			Destroy (desInstantiate4);
		if(desInstantiate5 != null)
			Destroy (desInstantiate5);
		if(desInstantiate6 != null)
			Destroy (desInstantiate6);

        // The new throw starts only after every old die has been passed to Destroy.
        Invoke("RelanceDice", 0);
    }
	
	public virtual void LaunchDice1 ()
	{
		// The int overload of Random.Range excludes the upper bound, so the force factor is 350 to
		// 399.
		int LaunchForce= UnityEngine.Random.Range(350, 400);
		// Overwrites the slot, so the die from the previous throw must already be gone;
		// DestroyDice ensures this before RelanceDice runs.
		desInstantiate1 = (GameObject)Instantiate(Dice, vPosStartPoint, Dice.transform.rotation);
		
		desInstantiate1.transform.position = vPosStartPoint;
		// One push along TapisDirection: with TapisDirection (0,0,5) and factor 350 the force is
		// (0,0,1750).
		desInstantiate1.rigidbody.AddForce((TapisDirection) * LaunchForce);
	}
	
	public virtual void LaunchDice2 ()
	{
		int LaunchForce= UnityEngine.Random.Range(350, 400);
		desInstantiate2 = (GameObject)Instantiate(Dice, vPosStartPoint, Dice.transform.rotation);
		
		desInstantiate2.transform.position = vPosStartPoint;
		desInstantiate2.rigidbody.AddForce((TapisDirection) * LaunchForce);
	}
	
	public virtual void LaunchDice3 ()
	{
		int LaunchForce= UnityEngine.Random.Range(350, 400);
		desInstantiate3 = (GameObject)Instantiate(Dice, vPosStartPoint, Dice.transform.rotation);
		
		desInstantiate3.transform.position = vPosStartPoint;
		desInstantiate3.rigidbody.AddForce((TapisDirection) * LaunchForce);
	}
	
	public virtual void LaunchDice4 ()
	{
		int LaunchForce= UnityEngine.Random.Range(350, 400);
		desInstantiate4 = (GameObject)Instantiate(Dice, vPosStartPoint, Dice.transform.rotation);
		
		desInstantiate4.transform.position = vPosStartPoint;
		desInstantiate4.rigidbody.AddForce((TapisDirection) * LaunchForce);
	}
	
	public virtual void LaunchDice5 ()
	{
		int LaunchForce= UnityEngine.Random.Range(350, 400);
		desInstantiate5 = (GameObject)Instantiate(Dice, vPosStartPoint, Dice.transform.rotation);
		
		desInstantiate5.transform.position = vPosStartPoint;
		desInstantiate5.rigidbody.AddForce((TapisDirection) * LaunchForce);
	}
	
	public virtual void LaunchDice6 ()
	{
		int LaunchForce= UnityEngine.Random.Range(350, 400);
		desInstantiate6 = (GameObject)Instantiate(Dice, vPosStartPoint, Dice.transform.rotation);
		
		desInstantiate6.transform.position = vPosStartPoint;
		desInstantiate6.rigidbody.AddForce((TapisDirection) * LaunchForce);
	}
	
	public virtual void DisparitionDice1 ()
    {
		// With two dice, slots 3 to 6 are null, so this check is what lets every DisparitionDice
		// step run regardless of the count.
		if(desInstantiate1 != null)
			desInstantiate1.collider.enabled = false;
	}
	
	public virtual void DisparitionDice2 ()
    {
		if(desInstantiate2 != null)
			desInstantiate2.collider.enabled = false;
	}
	
	public virtual void DisparitionDice3 ()
    {
		if(desInstantiate3 != null)
			desInstantiate3.collider.enabled = false;
	}
	
	public virtual void DisparitionDice4 ()
    {
		if(desInstantiate4 != null)
			desInstantiate4.collider.enabled = false;
	}
	
	public virtual void DisparitionDice5 ()
    {
		if(desInstantiate5 != null)
			desInstantiate5.collider.enabled = false;
	}
	
	public virtual void DisparitionDice6 ()
    {
		if(desInstantiate6 != null)
			desInstantiate6.collider.enabled = false;
	}
}
