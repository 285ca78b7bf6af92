// The two levels, built as their scenes hold them: the game's own scripts with their public fields
// set as the scenes set them. Unity's scene files are not written; this does their part.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	// Each button's name, panel and the screen point that taps it.
	public static readonly List<string> buttons = new List<string> ();

	public static void Build (string level)
	{
		// Clearing first keeps the list to the level just built, since Build runs again on every
		// load.
		buttons.Clear ();
		if (level == "ManuScene")
			Menu ();
		else
			Demo ();
	}

	static GameObject Make (string name, Vector3 position, GameObject parent = null)
	{
		var go = new GameObject (name);
		go.transform.position = position;
		// The position is set before parenting. The Transform parent setter keeps the world
		// position, so the object ends at the given world point and is not offset from its parent.
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Box (string name, Vector3 position, Vector3 size, GameObject parent = null)
	{
		GameObject go = Make (name, position, parent);
		go.AddComponent<BoxCollider> ().size = size;
		return go;
	}

	// Buttons stand 10 units in front of the camera that taps them.
	static GameObject Button (string name, float x, float y, GameObject panel, Vector3 camera)
	{
		// Panels with the same buttons, such as restart and menu under pause and under failed, get
		// separate entries. Buttons without a panel are listed under menu.
		buttons.Add ($"{panel?.name ?? "menu"}/{name} at {x} {y}");
		// The cameras here are unrotated, so a tap at (x, y) starts at camera + (x, y, 0) and runs
		// along +z, meeting this 2 by 2 box at depth 10. For example, pause from the UI camera at
		// (0, 1000, 0) stands at (8, 1006, 10), and any tap within 1 unit of 8 6 hits it.
		return Box (name, camera + new Vector3 (x, y, 10), new Vector3 (2, 2, 1), panel);
	}

	static void Menu ()
	{
		// The MainCamera tag lets Camera.main find this camera. The three menu buttons stand 10
		// units in front of it.
		Make ("Main Camera", Vector3.zero).AddComponent<Camera> ().gameObject.tag = "MainCamera";
		Button ("Play", 0, 3, null, Vector3.zero).AddComponent<SpriteRenderer> ();
		Button ("More", 0, 0, null, Vector3.zero).AddComponent<SpriteRenderer> ();
		Button ("Rate", 0, -3, null, Vector3.zero).AddComponent<SpriteRenderer> ();
		// The loading object starts inactive and is handed to ManuSceneScript as its load field.
		// Program reports it as shown or hidden.
		GameObject loading = Make ("loading", Vector3.zero);
		loading.SetActive (false);
		GameObject menu = Make ("click", Vector3.zero);
		menu.AddComponent<ManuSceneScript> ().load = loading;
		menu.AddComponent<AudioSource> ();
		Make ("ads", Vector3.zero).AddComponent<CharboostAdCall> ();
	}

	static void Demo ()
	{
		// The UI camera stands far above the field, so its taps never reach the world.
		Vector3 ui = new Vector3 (0, 1000, 0);
		GameObject uicam = Make ("UI Camera", ui);
		uicam.AddComponent<Camera> ();
		GameObject butttons = Make ("buttons", ui);
		Button ("gunchange", -8, -6, butttons, ui);
		Button ("zoom", -4, -6, butttons, ui);
		Button ("airfire", 8, -6, butttons, ui);
		Button ("pause", 8, 6, butttons, ui);
		GameObject pause = Make ("pause", ui);
		Button ("resume", 0, 3, pause, ui);
		Button ("restart", 0, 0, pause, ui);
		Button ("menu", 0, -3, pause, ui);
		GameObject failed = Make ("failed", ui);
		Button ("restart", 0, 0, failed, ui);
		Button ("menu", 0, -3, failed, ui);
		// Raycast skips objects that are not active in the hierarchy. The buttons under these four
		// inactive panels therefore cannot be tapped until a panel is set active.
		GameObject loading = Make ("loading", ui), warning = Make ("warning", ui);
		foreach (GameObject panel in new[] { pause, failed, loading, warning })
			panel.SetActive (false);

		GameObject player = Make ("player", Vector3.zero);
		// The view camera and the four guns are children of the player at height 10, so they move
		// with it. GunHanddle's Start leaves only gun 0 active, and Fire spawns at the active
		// gun's position and rotation.
		GameObject view = Make ("Main Camera", new Vector3 (0, 10, 0), player);
		view.tag = "MainCamera";
		var guns = new GameObject[4];
		for (int k = 0; k < 4; k++)
			guns[k] = Make ("gun " + k, new Vector3 (0, 10, 0), player);
		GunHanddle gunHanddle = player.AddComponent<GunHanddle> ();
		gunHanddle.guns = guns;
		// Index k matches guns[k], so switching guns also switches which preset drives the action
		// camera for the next shot.
		gunHanddle.bullets = new[] { Bullet<AP_BulletFollowPreset> (), Bullet<AP_FastHit> (), Bullet<AP_HitSlowPreset> (), Bullet<AP_SlowHitPreset> () };
		// Zoom toggles this camera's fieldOfView between 20 and 60, and Program prints that value
		// as view.
		gunHanddle.viewcamera = view.AddComponent<Camera> ();
		player.AddComponent<FPSInputController> ();

		GameObject state = Make ("state", Vector3.zero);
		GAMEStates states = state.AddComponent<GAMEStates> ();
		states.failed = failed;
		states.pause = pause;
		states.butttons = butttons;
		states.loading = loading;
		states.warning = warning;
		states.player = player;
		states.bs = Make ("best", ui).AddComponent<TextMesh> ();
		states.sc = Make ("score", ui).AddComponent<TextMesh> ();
		PlayerHealthScript health = state.AddComponent<PlayerHealthScript> ();
		health.player = player;
		health.playerlife = Make ("playerlife", ui).transform;
		ButtonsRaycasting raycasting = player.AddComponent<ButtonsRaycasting> ();
		raycasting.uicam = uicam.GetComponent<Camera> ();
		raycasting.script = state;

		// This is the only AS_ActionCamera in the level, so each preset's FindObjectOfType and
		// Program's lookup both find it. Its Start takes (0, 12, -5) as the position it eases
		// toward when it is not following anything.
		GameObject action = Make ("Action Camera", new Vector3 (0, 12, -5));
		action.AddComponent<Camera> ();
		action.AddComponent<AS_ActionCamera> ();

		// Zombies come from +z, +x and -z; each way has a "bar" and then a "bar2" across it,
		// below the gun's line of fire at 10.
		foreach (float z in new[] { 40f, -40f })
			Box ("bar", new Vector3 (0, 4, z), new Vector3 (80, 8, 2));
		foreach (float z in new[] { 20f, -20f })
			Box ("bar2", new Vector3 (0, 4, z), new Vector3 (80, 8, 2));
		// The +x way runs along z, so its bars are thin in x and long in z. This bar spans z 50 to
		// 100 at x 40. A zombie from (150, 0, 60) heading toward -x crosses it at x 40 and then
		// bar2 at x 20.
		Box ("bar", new Vector3 (40, 4, 75), new Vector3 (2, 8, 50));
		Box ("bar2", new Vector3 (20, 4, 75), new Vector3 (2, 8, 50));

		// Each zombie type is one prefab used at several spawn points. Zombie names the prefab
		// after its script type, and Instantiate gives the copies that same name.
		GameObject toPlayer = Zombie<ZombiesWalkscript1> (), fromLeft = Zombie<ZombiesWalkscript2> (), fromRight = Zombie<ZombiesWalkscript> ();
		var spawner = Make ("spawner", Vector3.zero).AddComponent<creatEnemywithRocketlancher> ();
		// Slot k pairs with spawn point k below. For example, slot 2, a ZombiesWalkscript, stands
		// at (150, 0, 60) at 270 degrees, whose forward is -x. A facing of 180 points along -z,
		// and 0 points along +z.
		spawner.enemyPrefab = new[] { fromLeft, toPlayer, fromRight, toPlayer, fromRight, fromLeft, null, null };
		Vector3[] at = { new Vector3 (30, 0, -150), new Vector3 (0, 0, 150), new Vector3 (150, 0, 60), new Vector3 (-30, 0, 150), new Vector3 (150, 0, 90), new Vector3 (-30, 0, -150) };
		float[] facing = { 0, 180, 270, 180, 270, 0 };
		for (int k = 0; k < 6; k++) {
			// spawner.positions must already hold at least six slots, because the loop writes into
			// it by index.
			spawner.positions[k] = Make ("spawn " + k, at[k]).transform;
			spawner.positions[k].eulerAngles = new Vector3 (0, facing[k], 0);
		}

		// Two civilians stand in the line of fire behind the first zombie; one in another zombie's way.
		Civilian (new Vector3 (0, 0, 200));
		Civilian (new Vector3 (0, 0, 215));
		Civilian (new Vector3 (-30, 0, 120));

		// The enemy starts at z -200 with its target at z 300. The obstacle lies straight between
		// them at z 0 and spans x -315 to -285 and y 0 to 10, which covers the enemy's height of
		// 2.
		GameObject enemy = Make ("enemy", new Vector3 (-300, 2, -200));
		enemy.AddComponent<EnemyAI> ().target = Make ("target", new Vector3 (-300, 2, 300));
		Box ("obstacle", new Vector3 (-300, 5, 0), new Vector3 (30, 10, 4));
	}

	static GameObject Bullet<T> () where T : AS_ActionPreset, new()
	{
		GameObject bullet = new GameObject ("bullet");
		bullet.AddComponent<AS_Bullet> ();
		bullet.AddComponent<T> ();
		// Engine.Prefab takes the bullet out of the live list, so it neither updates nor is hit.
		// Only the copies that GunHanddle.Fire instantiates act.
		return Engine.Prefab (bullet);
	}

	static GameObject Zombie<T> () where T : MonoBehaviour, new()
	{
		GameObject zombie = new GameObject (typeof(T).Name);
		// The variable is dynamic because the three walk scripts share these field names but no
		// common type is known here. A script that lacks one of the fields fails only at run time.
		dynamic script = zombie.AddComponent<T> ();
		script.walkan = new RuntimeAnimatorController ("walk");
		script.attack = new RuntimeAnimatorController ("attack");
		script.prone = new RuntimeAnimatorController ("prone");
		script.deadan = new RuntimeAnimatorController ("dead");
		script.crawlingdead = new RuntimeAnimatorController ("crawling dead");
		// The stub Animator reports endTag once length seconds of game time have passed. Hit and
		// crawling hit reach the stand tag after 0.5 s, and stand up reaches sta after 1 s. The
		// controllers without a length have no tag.
		script.hitedan = new RuntimeAnimatorController ("hit", 0.5f, "stand");
		script.crawlinghiter = new RuntimeAnimatorController ("crawling hit", 0.5f, "stand");
		script.stand = new RuntimeAnimatorController ("stand up", 1, "sta");
		zombie.AddComponent<Animator> ().runtimeAnimatorController = script.walkan;
		zombie.AddComponent<Status> ();
		zombie.AddComponent<CharacterController> ();
		zombie.AddComponent<CharacterMotor> ();
		zombie.AddComponent<AudioSource> ();
		var hit = new AudioClip { name = "hit" };
		// The zombie is built at the origin, so legs span y 0 to 4, body 4 to 9 and head 9 to 11,
		// which covers the gun line at 10. Instantiate keeps these offsets, and all three boxes
		// share one hit clip.
		Box ("legs", new Vector3 (0, 2, 0), new Vector3 (2, 4, 2), zombie).AddComponent<Hit_Legs> ().Sound = hit;
		Box ("body", new Vector3 (0, 6.5f, 0), new Vector3 (2, 5, 2), zombie).AddComponent<Hit_Body> ().Sound = hit;
		Box ("head", new Vector3 (0, 10, 0), new Vector3 (2, 2, 2), zombie).AddComponent<Hit_Head> ().Sound = hit;
		// Prefab also removes the hit-box children from the live list.
		return Engine.Prefab (zombie);
	}

	static void Civilian (Vector3 position)
	{
		GameObject civilian = Make ("civilian", position);
		civilian.tag = "civilian";
		BoxCollider box = civilian.AddComponent<BoxCollider> ();
		// Raising the centre by 5.5 makes the 11-high box span y 0 to 11 above the civilian's
		// feet, which covers the gun line at 10.
		box.center = new Vector3 (0, 5.5f, 0);
		box.size = new Vector3 (2, 11, 2);
		civilian.AddComponent<Animator> ();
		// Health 40 is below Status's default of 100. When it reaches 0, ApplyDamage counts a
		// civilian kill, hides meshbody and Hips, activates ragdoll and destroys the civilian
		// after 3 seconds, so those three children must exist by these names.
		civilian.AddComponent<Status> ().health = 40;
		civilian.AddComponent<Hit_Body> ();
		Make ("meshbody", position, civilian);
		Make ("Hips", position, civilian);
		GameObject ragdoll = Make ("ragdoll", position, civilian);
		ragdoll.AddComponent<AS_RagdollReplace> ();
		ragdoll.SetActive (false);
	}
}
