using System;
using System.Linq;
using UnityEngine;

// The start: plays Unity's part for the dice scene. Build lays the scene out as its Unity scene would,
// Step gives one input of the player's, Run runs the frames and Report tells what the scene shows.
// Usage: dotnet run --project example -- N STEP...  (N dice; STEP is X,Y, select, cam or hit:S)
public static class Program
{
	public static void Main (string[] args)
	{
		MenuObject.SelectedDice = int.Parse(args[0]);
		Build();
		Run(2);
		Console.WriteLine(Report());
		foreach (var step in args.Skip(1))
		{
			Console.WriteLine("> " + step);
			Step(step);
			Run(2);
			Console.WriteLine(Report());
		}
	}

	// A 1000 x 600 screen at 60 frames a second, and the scene's objects at plain places.
	public static void Build ()
	{
		GameObject.all.Clear();
		Screen.width = 1000;
		Screen.height = 600;
		Time.deltaTime = 1 / 60f;
		var cameraMove = Place("Camera", 0, 5, -10).AddComponent<CameraMove>();
		Place("CamTarget", 0, 5, -10);
		Place("CamTargetUp", 0, 15, -2);
		Place("TapisTarget", 0, 0, 0);
		Place("Tapis", 0, 0, 0);
		Place("LaunchButton", 4, 0, -6);
		Place("PointStartLaunch", 0, 2, -8);
		for (int i = 1; i <= 6; i++)
			Place("PointStart" + i, i - 3.5f, 0.5f, 0);

		var dice = new GameObject("Dice", false);
		dice.transform.position = new Vector3(0, 1, -5);
		dice.AddComponent<Rigidbody>();
		dice.AddComponent<Collider>();
		dice.AddComponent<AudioSource>();
		dice.AddComponent<SoundEffetc>();

		var launch = new GameObject("Launch").AddComponent<Launch>();
		launch.Dice = dice;
		launch.boutonLaunchTexture = new Texture();
		launch.boutonCameraTexture = new Texture();
		launch.boutonReturnTexture = new Texture();
		launch.googleAnalytics = new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
		cameraMove.launchScript = launch;
		new GameObject("ChangeCamButton").AddComponent<ChangeCamButton>().launchScript = launch;
		new GameObject("Touch").AddComponent<TouchScript>();
		new GameObject("DisplayDice").AddComponent<RotateDice>();
	}

	static GameObject Place (string name, float x, float y, float z)
	{
		var place = new GameObject(name);
		place.transform.position = new Vector3(x, y, z);
		return place;
	}

	// X,Y clicks that GUI point; select and cam press their objects; hit:S is the first die hitting the table at speed S.
	public static void Step (string step)
	{
		if (step == "select")
			GameObject.Find("Touch").SendMessage("OnMouseDown");
		else if (step == "cam")
			GameObject.Find("ChangeCamButton").SendMessage("OnMouseDown");
		else if (step.StartsWith("hit:"))
			Dice()[0].SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, float.Parse(step.Substring(4)), 0) });
		else
		{
			var point = step.Split(',');
			GUI.click = (float.Parse(point[0]), float.Parse(point[1]));
		}
	}

	public static void Run (float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
			Engine.Frame();
	}

	// The dice in the scene: the objects that carry a Rigidbody.
	public static GameObject[] Dice ()
	{
		return GameObject.all.Where(g => g.rigidbody != null).ToArray();
	}

	public static string Report ()
	{
		var report = string.Format("time {0:F2}  isSelect {1}  level loaded {2}", Time.time, TouchScript.isSelect, Application.loadedLevel?.ToString() ?? "none");
		var launch = GameObject.Find("Launch")?.GetComponent<Launch>();
		if (launch != null)
			report += string.Format("\n  cameraUp {0}  camera {1}  posCamera {2}  display die rotation {3}", launch.cameraUp,
				GameObject.Find("Camera").transform.position, launch.posCamera, GameObject.Find("DisplayDice").transform.rotation);
		foreach (var die in Dice())
			report += string.Format("\n  {0} at {1}  collider {2}  force {3}{4}", die.name, die.transform.position, die.collider.enabled ? "on" : "off",
				die.rigidbody.force, die.GetComponent<AudioSource>().playedVolume is float volume ? string.Format("  sound played at volume {0:F2}", volume) : "");
		return report;
	}
}
