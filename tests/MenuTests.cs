/*
 * Checks the menu scene through the messages the harness collects in Debug.logged: the
 * interstitial ad at start, the grey-and-click press and the release that loads the game from
 * Play, and the More and Rate buttons, which stay in the menu.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void InterstitialIsCachedThenShownOnceWhenTheMenuStarts ()
	{
		Load ("ManuScene");
		// After five frames the log holds exactly one cache and one show, so the interstitial is
		// not shown again on later frames.
		Engine.Frames (5);
		Assert.Equal (new[] { "Chartboost: cache interstitial at Default", "Chartboost: show interstitial at Default" }, Debug.logged);
	}

	[Fact]
	public void PressGreysAndClicksAndReleaseOnPlayShowsLoadingAndLoadsTheGameWithAnAd ()
	{
		Load ("ManuScene");
		GameObject loading = GameObject.Find ("click").GetComponent<ManuSceneScript> ().load;
		Input.mousePosition = new Vector3 (0, 3, 0);
		// Press and release come on separate frames, the press only greying the button and the
		// release doing the load.
		Input.buttonDown = true;
		Engine.Frame ();
		Assert.Equal (Color.gray, GameObject.Find ("Play").GetComponent<SpriteRenderer> ().color);
		Assert.Contains ("sound: click", Debug.logged);

		GameObject play = GameObject.Find ("Play");
		Input.buttonUp = true;
		Engine.Frame ();
		Assert.Equal (Color.white, play.GetComponent<SpriteRenderer> ().color);
		Assert.True (loading.activeSelf);
		Assert.Equal ("Demo 1", Application.loadedLevelName);
		Assert.Equal ("AdController: load ad", Debug.logged[^1]);
	}

	[Fact]
	public void MoreShowsAndCachesMoreAppsAndRateOpensTheStorePage ()
	{
		Load ("ManuScene");
		Program.Tap (0, 0);
		Program.Tap (0, -3);
		// The More tap's show, cache and a click sound sit at indexes 3 to 5, and the Rate tap's
		// store link follows at index 6.
		Assert.Equal (new[] { "Chartboost: show more apps at Default", "Chartboost: cache more apps at Default", "sound: click" }, Debug.logged.GetRange (3, 3));
		Assert.StartsWith ("OpenURL market://details?id=", Debug.logged[6]);
		Assert.Equal ("ManuScene", Application.loadedLevelName);
	}
}
