using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Harness
{
	protected Harness ()
	{
		GAMEStates.score = GAMEStates.civiliansKilled = 0;
		GAMEStates.ispauseActive = false;
		PlayerHealthScript.playerhealth = 40000;
		Time.timeScale = AudioListener.volume = 1;
		PlayerPrefs.SetInt ("hs", 0);
		Debug.output = _ => { };
		Debug.logged.Clear ();
		Engine.levels = Scenes.Build;
	}

	// Loads a level as the game does and runs its first frame.
	protected static void Load (string level)
	{
		Engine.LoadLevel (level);
		Engine.Frame ();
	}

	protected static T Find<T> () where T : Component => (T)Object.FindObjectOfType (typeof (T));

	// Runs frames until done and says how many it took.
	protected static int RunUntil (System.Func<bool> done)
	{
		int frames = 0;
		for (; !done (); frames++) {
			Assert.True (frames < 3000, "the awaited state never came");
			Engine.Frame ();
		}
		return frames;
	}

	// Demo 1 with its spawner stopped and one zombie from the given slot's prefab placed by the test.
	protected static GameObject Zombie (int slot, Vector3 position, float facing)
	{
		Load ("Demo 1");
		var spawner = Find<creatEnemywithRocketlancher> ();
		spawner.enabled = false;
		return (GameObject)Object.Instantiate (spawner.enemyPrefab[slot], position, Quaternion.Euler (0, facing, 0));
	}

	protected static GameObject Civilian (float z) => Engine.objects.First (g => g.tag == "civilian" && g.transform.position.z == z);

	protected static string Controller (GameObject go) => go.GetComponent<Animator> ().runtimeAnimatorController.name;
}
