/*
 * Drives the game level through its on-screen taps and the escape key, then checks pausing,
 * reloading, gun switching, the score texts, the civilian warning and failure, and the health bar.
 * Each test calls Level first, which loads Demo 1 and caches the GAMEStates and GunHanddle found
 * there. The harness constructor has already reset score, civilians killed, health, time scale and
 * the saved best, so no test sees another's values. Paused checks all five signs of pause
 * together, so a partial pause or resume fails it.
 */
using UnityEngine;
using Xunit;

// The game level's buttons, pause, score, civilians and health (all taps at the buttons' screen points).
public class LevelTests : Harness
{
	/// <summary>
	/// Both fields point into the loaded level; a reload destroys them, so Level must run again
	/// before they are used.
	/// </summary>
	GAMEStates states;
	GunHanddle gun;

	void Level ()
	{
		Load ("Demo 1");
		states = Find<GAMEStates> ();
		gun = Find<GunHanddle> ();
	}

	/// <summary>
	/// Paused means time and sound at 0, the button panel hidden, the pause panel shown and player
	/// input off; running is the exact reverse.
	/// </summary>
	void Paused (bool paused)
	{
		Assert.Equal (paused ? 0 : 1, Time.timeScale);
		Assert.Equal (paused ? 0 : 1, AudioListener.volume);
		Assert.Equal (!paused, states.butttons.activeSelf);
		Assert.Equal (paused, states.pause.activeSelf);
		Assert.Equal (!paused, gun.GetComponent<FPSInputController> ().enabled);
	}

	[Fact]
	public void PauseStopsTheGameAndLeavesTheZoomAndResumeAsksForAnAdAndGoesOn ()
	{
		Level ();
		// The tap at (-4, -6) zooms to a field of view of 20, as the gun test shows, so the check
		// after pausing proves the pause put it back to 60.
		Program.Tap (-4, -6);
		Program.Tap (8, 6);
		Paused (true);
		Assert.Equal (60, gun.viewcamera.fieldOfView);
		Program.Tap (0, 3);
		Paused (false);
		Assert.Equal ("AdController: load ad", Debug.logged[^1]);
	}

	[Fact]
	public void EscapeTogglesPause ()
	{
		Level ();
		// Press 1 pauses and press 2 resumes, so the expected state is paused only when press is
		// 1.
		for (int press = 1; press <= 2; press++) {
			Input.keyDown = KeyCode.Escape;
			// GAMEStates applies the new state on the next frame.
			Engine.Frames (2);
			Paused (press == 1);
		}
	}

	[Fact]
	public void RestartReloadsThisLevelAndMenuLoadsTheMenuBothWithTheRunReset ()
	{
		Level ();
		// Every value the restart should reset is changed first, so the tuple check below shows
		// each one was put back.
		GAMEStates.score = 4;
		GAMEStates.civiliansKilled = 1;
		PlayerHealthScript.playerhealth = 100;
		Program.Tap (8, 6);
		GameObject old = states.gameObject;
		// Cleared so the ad request found below can only come from the restart tap.
		Debug.logged.Clear ();
		Program.Tap (0, 0);
		Assert.Equal ("Demo 1", Application.loadedLevelName);
		Assert.Contains ("AdController: load ad", Debug.logged);
		// A destroyed Unity object compares as false, so this proves the old level's GAMEStates is
		// gone.
		Assert.False (old);
		Assert.Equal ((0, 0, 40000, false), (GAMEStates.score, GAMEStates.civiliansKilled, PlayerHealthScript.playerhealth, GAMEStates.ispauseActive));
		// The cached fields still point into the destroyed level, so the level is loaded and they
		// are fetched again before the menu button is tried.
		Level ();
		Program.Tap (8, 6);
		Debug.logged.Clear ();
		Program.Tap (0, -3);
		Assert.Equal ("ManuScene", Application.loadedLevelName);
		Assert.Contains ("AdController: load ad", Debug.logged);
	}

	[Fact]
	public void GunchangeMakesTheNextGunActiveAndWrapsAndZoomGoesInAndOut ()
	{
		Level ();
		// Each tap moves to the next of the four guns; after tap n only gun n % 4 is active, so
		// tap 4 gives 4 % 4 = 0 and wraps to the first.
		for (int tap = 1; tap <= 4; tap++) {
			Program.Tap (-8, -6);
			for (int k = 0; k < 4; k++)
				Assert.Equal (k == tap % 4, gun.guns[k].activeSelf);
		}
		Program.Tap (-4, -6);
		Assert.Equal (20, gun.viewcamera.fieldOfView);
		Program.Tap (-4, -6);
		Assert.Equal (60, gun.viewcamera.fieldOfView);
	}

	[Fact]
	public void ScoreShowsAndBestComesFromPrefsAndIsSavedWhenTheRunFails ()
	{
		// Stored before loading so the best text shows 7 from the first frame.
		PlayerPrefs.SetInt ("hs", 7);
		Level ();
		Assert.Equal ("7", states.bs.text);
		GAMEStates.score = 9;
		Engine.Frame ();
		// A higher score shows in both texts at once but is not yet written to prefs.
		Assert.Equal (("9", "9", 7), (states.sc.text, states.bs.text, PlayerPrefs.GetInt ("hs")));
		GAMEStates.civiliansKilled = 2;
		Engine.Frame ();
		// A second civilian killed fails the run, and that failure saves the best of 9.
		Assert.Equal (9, PlayerPrefs.GetInt ("hs"));
		GAMEStates.score = 3;
		// Failing again with a lower score of 3 leaves the saved 9 in place.
		states.isfailed ();
		Assert.Equal (9, PlayerPrefs.GetInt ("hs"));
	}

	[Fact]
	public void OneCivilianKilledWarnsFor15FramesAndASecondFailsTheRun ()
	{
		Level ();
		// The warning is seen after frames 1 through 14 and is gone after frame 15 (1 + 13 + 1).
		GAMEStates.civiliansKilled = 1;
		Engine.Frame ();
		Assert.True (states.warning.activeSelf);
		Engine.Frames (13);
		Assert.True (states.warning.activeSelf);
		Engine.Frame ();
		Assert.False (states.warning.activeSelf);
		GAMEStates.civiliansKilled = 2;
		Engine.Frames (2);
		Assert.True (states.failed.activeSelf);
		Assert.False (states.butttons.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.False (gun.GetComponent<FPSInputController> ().enabled);
	}

	[Fact]
	public void HealthBarFollowsThePlayersHealthAndNoneLeftFailsTheRun ()
	{
		Level ();
		// Half the starting 40000 gives a bar scale of 0.5; health below 0 gives a scale of 0, not
		// a negative one, and fails the run.
		PlayerHealthScript.playerhealth = 20000;
		Engine.Frame ();
		Transform bar = Find<PlayerHealthScript> ().playerlife;
		Assert.Equal (0.5f, bar.localScale.x);
		Assert.False (states.failed.activeSelf);
		PlayerHealthScript.playerhealth = -5;
		Engine.Frame ();
		Assert.Equal (0, bar.localScale.x);
		Assert.True (states.failed.activeSelf);
	}
}
