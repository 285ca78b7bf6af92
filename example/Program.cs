// The engine's host part: loads the menu, then reads one command a line from standard input
// ("tap X Y", "key Escape", or a number of frames to run) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		// Engine.LoadLevel calls this hook after it wipes the live objects. A level queued by
		// Application.LoadLevel during a frame is rebuilt through the same path, and its new
		// button list is printed.
		Engine.levels = level => {
			Scenes.Build (level);
			Console.WriteLine ("level " + level + " built; buttons: " + string.Join (", ", Scenes.buttons));
		};
		Engine.LoadLevel ("ManuScene");
		Show ();
		string line;
		// The loop runs until standard input ends. Each line is echoed first, so the output reads
		// as a transcript of commands and screens.
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words[0] == "tap")
				Tap (float.Parse (words[1]), float.Parse (words[2]));
			else if (words.Length == 2 && words[0] == "key" && Enum.TryParse (words[1], out KeyCode key)) {
				// Engine.Frame resets keyDown to None at the end of the frame, so the key counts
				// as pressed for exactly one frame.
				Input.keyDown = key;
				Engine.Frame ();
			} else if (words.Length == 1 && int.TryParse (words[0], out int frames))
				Engine.Frames (frames);
			else {
				Console.WriteLine ("commands: tap X Y | key Escape | a number of frames");
				// An unknown command runs no frame, so the screen is not printed again.
				continue;
			}
			Show ();
		}
	}

	// A tap is a press on one frame and a release on the next.
	public static void Tap (float x, float y)
	{
		// Engine.Frame clears both button flags after each frame, so scripts see the press on the
		// first frame and the release on the second. The mouse position stays set for later
		// frames.
		Input.mousePosition = new Vector3 (x, y, 0);
		Input.buttonDown = true;
		Engine.Frame ();
		Input.buttonUp = true;
		Engine.Frame ();
	}

	static void Show ()
	{
		// Only objects active through their whole hierarchy count. Text therefore gives null for a
		// hidden or missing label, and it takes the first object with that name.
		var shown = Engine.objects.Where (g => g.activeInHierarchy).ToList ();
		string Text (string name) => shown.FirstOrDefault (g => g.name == name)?.GetComponent<TextMesh> ()?.text;
		// The menu has no game state, so only the loading object and the three buttons' sprite
		// colors are printed.
		if (Application.loadedLevelName == "ManuScene") {
			Console.WriteLine ("  loading " + (GameObject.Find ("loading") ? "shown" : "hidden") + "; " + string.Join (", ",
				new[] { "Play", "More", "Rate" }.Select (b => b + " " + GameObject.Find (b).GetComponent<SpriteRenderer> ().color)));
			return;
		}
		// Outside the menu the demo level's objects are assumed. GAMEStates, the playerlife
		// object, the Main Camera and the action camera must all be found here, or these lines
		// throw.
		var states = (GAMEStates)UnityEngine.Object.FindObjectOfType (typeof(GAMEStates));
		Console.WriteLine ($"  score {Text ("score")}, best {Text ("best")}, health bar {GameObject.Find ("playerlife").transform.localScale.x:0.###}, " +
			$"panels: {string.Join (" ", new[] { states.butttons, states.pause, states.failed, states.loading, states.warning }.Where (p => p.activeSelf).Select (p => p.name))}, " +
			$"time scale {Time.timeScale:0.###}, view {GameObject.Find ("Main Camera").GetComponent<Camera> ().fieldOfView}, " +
			$"{string.Join (" ", shown.Where (g => g.name.StartsWith ("gun ")).Select (g => g.name))}, civilians killed {GAMEStates.civiliansKilled}");
		var cam = (AS_ActionCamera)UnityEngine.Object.FindObjectOfType (typeof(AS_ActionCamera));
		Console.WriteLine ($"  action camera at {cam.transform.position}{(cam.InAction ? " in action" : "")}, " +
			$"following {(cam.Follow && cam.ObjectFollowing ? cam.ObjectFollowing.name : "-")}, looking at {(cam.ObjectLookAt ? cam.ObjectLookAt.name : "-")}");
		// Civilians also carry Status but are left out. Only the zombie copies are listed, with
		// their current controller name and health.
		foreach (GameObject g in shown.Where (g => g.GetComponent<Status> () && g.tag != "civilian"))
			Console.WriteLine ($"  {g.name} at {g.transform.position}: {g.GetComponent<Animator> ().runtimeAnimatorController.name}, health {g.GetComponent<Status> ().health}");
		foreach (GameObject g in shown.Where (g => g.name == "bullet" || g.name == "enemy"))
			Console.WriteLine ($"  {g.name} at {g.transform.position} heading {g.transform.eulerAngles.y:0}");
	}
}
