/*
 * Drives the dice scene through Program.Build, Step and Run, and checks the result through scene
 * objects, the stubs' read-back fields and the analytics lines captured from the console. Each
 * test starts with Open, which sets the dice count, rebuilds the scene and runs two seconds of
 * frames, so every script's Start has run. Clicks given as X,Y only act on the next frame's OnGUI,
 * so a Run follows them; select, cam and hit messages act at once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Numerics = System.Numerics;

// The engine keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene through the example and gives the player's input as the example does.
public class DiceSceneTests
{
	readonly StringWriter output = new StringWriter();

	public DiceSceneTests ()
	{
		// xUnit makes a new instance for each test, so each test captures its own output. The
		// statics below survive Build, which only clears the scene's objects, so they are reset
		// here.
		Console.SetOut(output);
		TouchScript.isSelect = false;
		Application.loadedLevel = null;
	}

	static Launch Open (int dice)
	{
		MenuObject.SelectedDice = dice;
		Program.Build();
		// At 1/60 s a frame this is 120 frames: Start runs on the first, and the camera and
		// display die keep moving on the rest.
		Program.Run(2);
		return GameObject.Find("Launch").GetComponent<Launch>();
	}

	static Vector3 PositionOf (string name)
	{
		return GameObject.Find(name).transform.position;
	}

	static void AssertNear (Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, expected + " is not " + actual);
	}

	[Fact]
	public void OpeningTheScenePlacesTheChosenDiceAtRestOnTheirStartPoints ()
	{
		Open(3);
		Assert.Contains("screen \"Dice Scene\"", output.ToString());
		Assert.Equal(new[] { PositionOf("PointStart1"), PositionOf("PointStart2"), PositionOf("PointStart3") }, Program.Dice().Select(d => d.transform.position));
		Assert.All(Program.Dice(), d => Assert.Equal(new Vector3(), d.rigidbody.force));
	}

	[Fact]
	public void ThrowDropsTheOldDiceThenPushesFreshOnesFromTheLaunchPointAlongTapisDirection ()
	{
		var launch = Open(3);
		var old = Program.Dice();
		Program.Step("945,545");
		Program.Run(0.5f);
		Assert.Equal(old, Program.Dice());
		Assert.All(old, d => Assert.False(d.collider.enabled));
		Program.Run(1.5f);
		Assert.Contains("event \"Pressed Button\", \"Launch Dice\", \"Three\"", output.ToString());
		Assert.Equal(3, Program.Dice().Except(old).Count());
		foreach (var die in Program.Dice())
		{
			Assert.Equal(PositionOf("PointStartLaunch"), die.transform.position);
			// The force should be TapisDirection scaled by a whole number. Dividing the z parts
			// recovers that number: force.z 370 with a direction z of 1 gives 370. The whole
			// vector must then match exactly.
			var factor = (float)Math.Round(die.rigidbody.force.z / launch.TapisDirection.z);
			Assert.InRange(factor, 350, 399);
			Assert.Equal(launch.TapisDirection * factor, die.rigidbody.force);
		}
	}

	[Fact]
	public void ASecondPressBeforeTheThrowLeavesOnlyOneSetOfDice ()
	{
		Open(6);
		Program.Step("945,545");
		Program.Run(0.1f);
		Program.Step("945,545");
		Program.Run(3);
		Assert.Equal(6, Program.Dice().Length);
	}

	[Fact]
	public void EachPressOnTheTouchObjectFlipsIsSelect ()
	{
		Open(1);
		// SendMessage calls OnMouseDown at once, so no frame has to run before the check.
		Program.Step("select");
		Assert.True(TouchScript.isSelect);
		Program.Step("select");
		Assert.False(TouchScript.isSelect);
	}

	[Fact]
	public void TheCameraButtonAndTheChangeCamButtonBothFlipTheView ()
	{
		var launch = Open(1);
		Program.Step("55,545");
		Program.Run(0.1f);
		Assert.True(launch.cameraUp);
		Program.Step("cam");
		Assert.False(launch.cameraUp);
	}

	[Fact]
	public void TheCameraMovesATenthOfTheWayToItsTargetEachFrameAndTurnsToTheTable ()
	{
		Open(1);
		Program.Step("cam");
		Program.Run(1 / 60f);
		// One frame from (0, 5, -10) towards CamTargetUp at (0, 15, -2) covers a tenth of the gap
		// (0, 10, 8), which gives (0, 6, -9.2).
		AssertNear(new Vector3(0, 6, -9.2f), PositionOf("Camera"));
		Program.Run(2);
		AssertNear(PositionOf("CamTargetUp"), PositionOf("Camera"));
		var rotation = GameObject.Find("Camera").transform.rotation;
		var forward = Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, new Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w));
		var towardsTable = PositionOf("TapisTarget") - PositionOf("Camera");
		AssertNear(towardsTable * (1 / towardsTable.magnitude), new Vector3(forward.X, forward.Y, forward.Z));
	}

	[Fact]
	public void TheReturnButtonLoadsTheMenuAndTheDiceGoWithTheScene ()
	{
		Open(2);
		Program.Step("55,55");
		Program.Run(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(Program.Dice());
	}

	[Fact]
	public void TheDisplayDieSpinsFiftyDegreesASecondAboutItsOwnYAndWorldX ()
	{
		Open(0);
		var rotation = GameObject.Find("DisplayDice").transform.rotation;
		var fifty = 50 * MathF.PI / 180;
		var expected = Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.UnitX, 2 * fifty) * Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.UnitY, 2 * fifty);
		// After 120 frames the expected rotation is 100 degrees about Y, then 100 about X. q and
		// -q are the same rotation, so the absolute dot product is compared.
		Assert.True(Math.Abs(Numerics.Quaternion.Dot(expected, new Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w))) > 0.9999f, rotation.ToString());
	}

	[Theory]
	[InlineData("hit:2", 0)]
	[InlineData("hit:27", 0.5)]
	[InlineData("hit:60", 1)]
	public void ADieHittingTheTablePlaysLouderTheHarderItHitsWithinFourToFifty (string hit, double volume)
	{
		Open(2);
		Program.Step(hit);
		// The expected volumes fit (speed - 4) / (50 - 4), held to 0..1: 27 gives 23 / 46 = 0.5, 2
		// falls below the range and 60 above it.
		Assert.Equal(volume, Program.Dice()[0].GetComponent<AudioSource>().playedVolume.Value, 3);
	}

	[Fact]
	public void ADiceCountOutsideOneToSixPlacesAndThrowsNothing ()
	{
		Open(7);
		Assert.Empty(Program.Dice());
		Program.Step("945,545");
		Program.Run(2);
		Assert.Empty(Program.Dice());
		// Only a throw logs an event line. The screen line that Open logs does not contain the
		// word.
		Assert.DoesNotContain("event", output.ToString());
	}

	[Fact]
	public void AThrowIsBlockedWhileSelectedAndGoesAheadOncePressedAgain ()
	{
		Open(2);
		var old = Program.Dice();
		Program.Step("select");
		Program.Step("945,545");
		Program.Run(2);
		Assert.Equal(old, Program.Dice());
		Assert.All(old, d => Assert.True(d.collider.enabled));
		Program.Step("select");
		Program.Step("945,545");
		Program.Run(2);
		Assert.Equal(2, Program.Dice().Except(old).Count());
	}

	[Fact]
	public void AClickBesideTheButtonsChangesNothing ()
	{
		var launch = Open(2);
		var old = Program.Dice();
		Program.Step("905,545");
		Program.Run(2);
		Assert.Equal(old, Program.Dice());
		Assert.All(old, d => Assert.True(d.collider.enabled));
		Assert.False(launch.cameraUp);
		Assert.Null(Application.loadedLevel);
	}

	[Fact]
	public void WhileTheViewIsHighPosCameraKeepsTheLastLowViewPosition ()
	{
		var launch = Open(1);
		var low = PositionOf("Camera");
		Program.Step("cam");
		Program.Run(2);
		Assert.NotEqual(low, PositionOf("Camera"));
		// The camera's position from Open stays in posCamera while the high view is shown.
		Assert.Equal(low, launch.posCamera);
		Program.Step("cam");
		Program.Run(0.5f);
		Assert.Equal(PositionOf("Camera"), launch.posCamera);
	}
}
