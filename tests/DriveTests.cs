/*
 * Checks the drive scene from Scenes.Drive by passing command lines in Program's format to Run,
 * then reading its objects: wheel values under axis and key input, the progress bar and flags on a
 * stop, lives lost on the Hardle, and the check list icons for a level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DriveTests : GameTest {
	/// <summary>
	/// Reads the first four wheels, the only ones given a WheelCollider.
	/// </summary>
	static float [] Wheels (DriveScript drive, System.Func<WheelCollider, float> value) {
		return drive.wheels.Take (4).Select (w => value (w.gameObject.GetComponent<WheelCollider> ())).ToArray ();
	}

	[Fact]
	public void KeysSteerDriveBrakeAndSpinTheWheels () {
		var drive = Scenes.Drive ();
		Run ("axis Vertical 1", "axis Horizontal 1", "frames 1");
		Assert.Equal (new [] { 35 / 1.5f, 35 / 1.5f, 0, 0 }, Wheels (drive, w => w.steerAngle));
		Assert.Equal (new [] { 20f, 20, 0, 0 }, Wheels (drive, w => w.motorTorque));
		Assert.Equal (42, drive.wheels [4].localRotation.eulerAngles.y, 4);
		Assert.Equal (42, drive.wheels [5].localRotation.eulerAngles.y, 4);

		Run ("hold space", "frames 1");
		Assert.Equal (100, drive.brake);
		Assert.Equal (new [] { 50f, 50, 100, 100 }, Wheels (drive, w => w.brakeTorque));
		Assert.Equal (new [] { 0f, 0, 0, 0 }, Wheels (drive, w => w.motorTorque));

		// An rpm of 90 is 540 degrees a second (90 * 360 / 60); one frame of 1/30 second gives 18,
		// the x angle expected on wheels 6 to 9.
		Run ("rpm 90", "frames 1");
		for (int i = 6; i < 10; i++)
			Assert.Equal (90 * 6 / 30f, drive.wheels [i].localRotation.eulerAngles.x, 4);
	}

	[Fact]
	public void StandingOnAStopFillsTheBarAndChecksIt () {
		Scenes.Drive ();
		var hud = Find ("Hud Camera").GetComponent<HudCameraScript> ();
		// Half the time on one stop, then half on the next: a new stop starts from empty.
		Run ("place 0 1 0", "frames 45", "place 10 1 0", "frames 45");
		// A full bar takes 90 frames, so 45 on each stop reaches only 0.5.
		Assert.False (hud.startPosition || hud.endPosition);
		Run ("frames 50");
		Assert.True (hud.endPosition);
		Assert.Equal (1, hud.progressBar.transform.localScale.x);
		Assert.Equal ("EndingPositionCheck", Find ("EndIcon").GetComponent<SpriteRenderer> ().sprite.name);

		Run ("place 0 1 -20", "frames 1");
		Assert.False (hud.progressBar.activeSelf);
	}

	[Fact]
	public void TouchingTheHardleCostsALifeDownToNone () {
		Scenes.Drive ();
		var hud = Find ("Hud Camera").GetComponent<HudCameraScript> ();
		Run ("place 0 1 20", "frames 1");
		Assert.Equal (2, hud.lives);
		// Leaving for a frame drops the pair from the touching set, so each return is a new
		// OnCollisionEnter; lives are expected to go 1, 0, 0, since consumeLife stops at 0.
		for (int i = 0; i < 3; i++)
			Run ("place 0 1 -20", "frames 1", "place 0 1 20", "frames 1");
		Assert.Equal (0, hud.lives);
		Assert.Contains ("Lives left: 0", Log);
	}

	[Fact]
	public void LevelShowsItsStopsAndDimsTheRest () {
		Scenes.Drive ();
		Run ("pref Level 2", "frames 1");
		foreach (var (name, used) in new [] { ("StartIcon", true), ("GasIcon", true), ("EndIcon", false), ("SleepIcon", false), ("RepairIcon", false) }) {
			Assert.Equal (used, Find (name).activeSelf);
			Assert.Equal (used ? Color.white : new Color (0, 0, 0, 0.5f), Find (name).renderer.material.color);
		}

		// Outside 0 to 20 nothing changes.
		Scenes.Drive ();
		Run ("pref Level 25", "frames 1");
		foreach (var name in new [] { "StartIcon", "GasIcon", "EndIcon", "SleepIcon", "RepairIcon" }) {
			Assert.False (Find (name).activeSelf);
			Assert.Equal (Color.white, Find (name).renderer.material.color);
		}
	}
}
