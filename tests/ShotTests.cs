/*
 * Fires shots from the fire button in Demo 1 and checks damage, scoring, the civilian penalty, and
 * how the action camera and time scale behave under each gun's preset. Fire loads the level only
 * on its first call in a test, since cam is unset until then, switches to the wanted gun by
 * tapping gunchange, then fires and keeps the one live bullet; later calls just fire again. Near
 * and RunUntil step frames while the bullet flies, and the bullet reads as false once it is
 * destroyed on a hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Shots from the "airfire" button: the damage they do and what each gun's camera preset does with it.
public class ShotTests : Harness
{
	AS_ActionCamera cam;
	GameObject bullet;

	// Fires the given gun at the civilians standing in the line of fire at z 200 and 215.
	void Fire (int gun)
	{
		// Later shots in the same test reuse the loaded level and the gun already selected.
		if (!cam) {
			Load ("Demo 1");
			// The spawner is stopped so only the placed civilians stand in the line of fire.
			Find<creatEnemywithRocketlancher> ().enabled = false;
			cam = Find<AS_ActionCamera> ();
			// Gunchange steps one gun per tap from gun 0, so gun n takes n taps.
			for (int k = 0; k < gun; k++)
				Program.Tap (-8, -6);
		}
		Program.Tap (8, -6);
		// Single also fails if more than one bullet exists.
		bullet = Engine.objects.Single (g => g.name == "bullet");
	}

	// The bullet has come within 10 units of the target ahead.
	void Near (float z) => RunUntil (() => bullet.transform.position.z >= z - 9);

	float Distance (GameObject target) => Vector3.Distance (cam.transform.position, target.transform.position);

	[Theory]
	[InlineData (0, 150)]
	[InlineData (3, 50)]
	[InlineData (7, 50)]
	public void HeadHitsTakeThreeTimesTheDamageBodyAndLegHitsOnce (float height, int damage)
	{
		// The shot passes at height 10; a zombie at height 0 takes it in the head for 150, while
		// raising it by 3 or 7 puts the body or legs there for 50, a third as much.
		Status status = Zombie (1, new Vector3 (0, height, 60), 180).GetComponent<Status> ();
		// Set to 1000 so the shot cannot kill and the exact loss can be read.
		status.health = 1000;
		Program.Tap (8, -6);
		RunUntil (() => status.health < 1000);
		Assert.Equal (1000 - damage, status.health);
		Assert.Contains ("sound: hit at (0, 10, ", Debug.logged[^1]);
	}

	[Fact]
	public void AShotKillsAZombieAndScores ()
	{
		GameObject zombie = Zombie (1, new Vector3 (0, 0, 60), 180);
		Program.Tap (8, -6);
		RunUntil (() => GAMEStates.score == 1);
		// One more frame so the dead controller and the score text have been updated.
		Engine.Frame ();
		Assert.Equal ("dead", Controller (zombie));
		Assert.Equal ("1", Find<GAMEStates> ().sc.text);
	}

	[Fact]
	public void TwoCiviliansShotDeadFirstWarnThenFailTheRun ()
	{
		// The first shot kills the civilian at z 200, who turns into a ragdoll and raises the
		// warning; the second shot brings the count to two and fails the run.
		Fire (0);
		RunUntil (() => GAMEStates.civiliansKilled == 1);
		Engine.Frame ();
		Assert.True (Find<GAMEStates> ().warning.activeSelf);
		Assert.True (Civilian (200).transform.FindChild ("ragdoll").gameObject.activeSelf);
		Fire (0);
		RunUntil (() => GAMEStates.civiliansKilled == 2);
		Engine.Frame ();
		Assert.True (Find<GAMEStates> ().failed.activeSelf);
	}

	[Fact]
	public void FollowRidesBehindTheBulletThenCloseAndFramesTheTargetAfterTheHit ()
	{
		Fire (0);
		// Gun 0 slows time to 0.1 at once and rides 5 units behind the bullet, then near the
		// target drops to 0.01 and closes to 1 unit.
		Assert.Equal ((0.1f, true, true), (Time.timeScale, cam.InAction, cam.Follow));
		Assert.Equal ((bullet, bullet), (cam.ObjectFollowing, cam.ObjectLookAt));
		Assert.Equal (5, Distance (bullet), 3);
		Near (200);
		Assert.Equal (0.01f, Time.timeScale);
		Assert.Equal (1, Distance (bullet), 3);
		// Pausing mid-shot sets time to 0 and freezes the bullet; the tap at (0, 3) resumes it.
		Program.Tap (8, 6);
		Vector3 paused = bullet.transform.position;
		Engine.Frames (5);
		Assert.Equal ((0f, paused), (Time.timeScale, bullet.transform.position));
		Program.Tap (0, 3);
		// After the hit the camera frames the civilian without following, time stays slow, and
		// after 161 frames it rests beside the target with time back to 1.
		RunUntil (() => !bullet);
		Assert.Equal ((Civilian (200), Civilian (200), false), (cam.ObjectFollowing, cam.ObjectLookAt, cam.Follow));
		Assert.InRange (Time.timeScale, 0.01f, 0.05f);
		Engine.Frames (161);
		Assert.Equal (0, Vector3.Distance (new Vector3 (2, 10, 199), cam.transform.position), 3);
		Assert.Equal ((1f, false), (Time.timeScale, cam.InAction));
	}

	[Fact]
	public void FastHitEasesTimeThenWatchesTheHitPointAndSlowsAtOnceOnTheHit ()
	{
		// Gun 1 eases time to 0.75 without action mode, reaches 0.5 near the target with the
		// camera beside the hit point looking across it, and only the hit slows time to 0.2.
		Fire (1);
		Assert.Equal ((0.75f, false), (Time.timeScale, cam.InAction));
		Near (200);
		Assert.Equal (0.5f, Time.timeScale, 3);
		Assert.Equal (0, Vector3.Distance (new Vector3 (1, 10, 197), cam.transform.position), 3);
		Assert.Equal (0, Vector3.Distance (new Vector3 (-1, 0, 2).normalized, cam.transform.forward), 3);
		RunUntil (() => !bullet);
		Assert.Equal ((0.2f, true), (Time.timeScale, cam.InAction));
		Engine.Frames (151);
		Assert.Equal ((1f, false), (Time.timeScale, cam.InAction));
	}

	[Fact]
	public void HitSlowFollowsTheBulletSlowlyNearTheTarget ()
	{
		// Gun 2 stays at 0.75 until near the target, then drops to 0.08 and follows 5 units off
		// the bullet.
		Fire (2);
		Assert.Equal ((0.75f, false), (Time.timeScale, cam.InAction));
		Near (200);
		Assert.Equal ((0.08f, true, bullet, bullet), (Time.timeScale, cam.InAction, cam.ObjectFollowing, cam.ObjectLookAt));
		Assert.Equal (5, Distance (bullet), 3);
		RunUntil (() => !bullet);
		// Casting to bool reads false once the followed bullet is destroyed.
		Assert.Equal ((0.1f, true, false), (Time.timeScale, cam.InAction, (bool)cam.ObjectFollowing));
	}

	[Fact]
	public void SlowHitFollowsTheTargetWatchingTheBulletComeInOnEveryShot ()
	{
		// Gun 3 follows the civilian while watching the bullet; the loop repeats the check on a
		// second shot at the civilian at z 215.
		Fire (3);
		Assert.Equal (0.55f, Time.timeScale);
		foreach (float z in new[] { 200f, 215f }) {
			Near (z);
			Assert.Equal ((0.08f, Civilian (z), bullet), (Time.timeScale, cam.ObjectFollowing, cam.ObjectLookAt));
			Assert.Equal (5, Distance (Civilian (z)), 3);
			RunUntil (() => !bullet);
			Assert.Equal ((0.1f, true, false), (Time.timeScale, cam.InAction, (bool)cam.ObjectFollowing));
			if (z == 200)
				Fire (3);
		}
	}
}
