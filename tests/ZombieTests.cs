/*
 * Puts single zombies, and the level's own spawner and enemy AI, through walking, attacking,
 * crawling, dying and coming back, reading each zombie's state from its animator controller's
 * name. Tests step frames with Engine.Frames and RunUntil, and some bound RunUntil's frame count
 * to check timing. Damage goes straight through Status.ApplyDamage instead of a shot, and player
 * health and score are read from the static fields the harness resets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Spawner slots hold: 0 ZombiesWalkscript2, 1 ZombiesWalkscript1, 2 ZombiesWalkscript.
public class ZombieTests : Harness
{
	[Fact]
	public void AZombieAttacksTheBarDrainingHealthThenCrawlsAndStandsAgainAtBar2AlsoAfterComingBack ()
	{
		// Placed at z 60 facing 180, the slot 1 zombie walks toward the player and stops between z
		// 45 and 46 to attack.
		GameObject zombie = Zombie (1, new Vector3 (0, 0, 60), 180);
		RunUntil (() => Controller (zombie) == "attack");
		Assert.InRange (zombie.transform.position.z, 45, 46);
		int health = PlayerHealthScript.playerhealth;
		Engine.Frames (10);
		// Attacking drains 1 health a frame, so 10 frames take 10.
		Assert.Equal (health - 10, PlayerHealthScript.playerhealth);
		// Roughly 185 to 190 frames later it goes prone with its motor off, crawls to between z 25
		// and 26 and stands up.
		Assert.InRange (RunUntil (() => Controller (zombie) == "prone"), 185, 190);
		Assert.False (zombie.GetComponent<CharacterMotor> ().enabled);
		RunUntil (() => Controller (zombie) == "stand up");
		Assert.InRange (zombie.transform.position.z, 25, 26);
		RunUntil (() => Controller (zombie) == "walk");
		Assert.True (zombie.GetComponent<CharacterMotor> ().enabled);
		float z = zombie.transform.position.z;
		Engine.Frames (5);
		// Walking covers 2 units in 5 frames, 0.4 a frame, toward lower z.
		Assert.Equal (z - 2, zombie.transform.position.z, 3);
		// After 100 damage and its return, it still goes prone and stands up again.
		zombie.GetComponent<Status> ().ApplyDamage (100, Vector3.zero, 0);
		RunUntil (() => Controller (zombie) == "prone");
		RunUntil (() => Controller (zombie) == "stand up");
	}

	[Theory]
	[InlineData (0, 0, -60, 0)]
	[InlineData (1, 0, 60, 180)]
	[InlineData (2, 60, 75, 270)]
	public void AZombieKilledWhileCrawlingComesBackWalkingOnly (int slot, float x, float z, float facing)
	{
		// Each slot starts on its own path; killed while prone, it comes back walking with its
		// motor on at 2 units per 5 frames.
		GameObject zombie = Zombie (slot, new Vector3 (x, 0, z), facing);
		RunUntil (() => Controller (zombie) == "prone");
		zombie.GetComponent<Status> ().ApplyDamage (100, Vector3.zero, 0);
		RunUntil (() => Controller (zombie) == "walk");
		Vector3 back = zombie.transform.position;
		Engine.Frames (5);
		Assert.True (zombie.GetComponent<CharacterMotor> ().enabled);
		Assert.Equal (2, Vector3.Distance (back, zombie.transform.position), 3);
	}

	[Theory]
	[InlineData (0, 0, 180, 0)]
	[InlineData (1, 0, 235, 180)]
	[InlineData (2, 20, 215, 270)]
	public void AZombieShotDeadWhileAttackingACivilianStaysDeadAndSparesIt (int slot, float x, float z, float facing)
	{
		// Each position and facing is chosen so that slot's zombie reaches a civilian and attacks.
		GameObject zombie = Zombie (slot, new Vector3 (x, 0, z), facing);
		RunUntil (() => Controller (zombie) == "attack");
		Engine.Frames (5);
		zombie.GetComponent<Status> ().ApplyDamage (100, Vector3.zero, 0);
		Engine.Frame ();
		// Health is read after the death frame, so the check shows the dead zombie drains nothing
		// more, and every civilian's collider staying on shows none was caught.
		int health = PlayerHealthScript.playerhealth;
		Engine.Frames (25);
		Assert.Equal (("dead", health), (Controller (zombie), PlayerHealthScript.playerhealth));
		Assert.True (Engine.objects.Where (g => g.tag == "civilian").All (c => c.GetComponent<BoxCollider> ().enabled));
	}

	[Fact]
	public void AZombieCatchesACivilianWhoFallsAsARagdollLookingAtItsRoot ()
	{
		GameObject zombie = Zombie (1, new Vector3 (0, 0, 235), 180);
		GameObject civilian = Civilian (215);
		RunUntil (() => Controller (zombie) == "attack");
		Engine.Frames (19);
		// Nineteen frames of attack drain 19, and the caught civilian costs 3000 more: 40000 - 19
		// - 3000.
		Assert.Equal (40000 - 19 - 3000, PlayerHealthScript.playerhealth);
		Assert.Equal ("walk", Controller (zombie));
		Assert.False (civilian.GetComponent<Animator> ().enabled || civilian.GetComponent<BoxCollider> ().enabled);
		Assert.False (civilian.transform.FindChild ("meshbody").gameObject.activeSelf || civilian.transform.FindChild ("Hips").gameObject.activeSelf);
		// The ragdoll's look target is set one frame later, and the civilian is destroyed 150
		// frames after that.
		Engine.Frame ();
		Assert.Equal (civilian, civilian.transform.FindChild ("ragdoll").GetComponent<AS_RagdollReplace> ().LootAtObject);
		Engine.Frames (150);
		Assert.False (civilian);
	}

	[Theory]
	[InlineData (2, -1, 0, 700, 0)]
	[InlineData (1, 0, -1, 0, 500)]
	[InlineData (0, 0, 1, 0, -500)]
	public void EachZombieWalksItsWayReactsToAHitDiesAndComesBackFurtherAlongWithFullHealth (int slot, float x, float z, float backX, float backZ)
	{
		Vector3 way = new Vector3 (x, 0, z);
		// Each zombie starts at (200, 0, 300) facing along its way, so its walk can be read as a
		// multiple of way.
		GameObject zombie = Zombie (slot, new Vector3 (200, 0, 300), Quaternion.LookRotation (way).eulerAngles.y);
		Status status = zombie.GetComponent<Status> ();
		Engine.Frames (10);
		// Ten frames at 0.4 a frame put it 4 units along its way.
		Assert.Equal (0, Vector3.Distance (new Vector3 (200, 0, 300) + way * 4, zombie.transform.position), 3);
		status.ApplyDamage (50, Vector3.zero, 0);
		Engine.Frame ();
		Assert.Equal ("hit", Controller (zombie));
		// The hit reaction lasts 23 to 25 frames before walking resumes.
		Assert.InRange (RunUntil (() => Controller (zombie) == "walk"), 23, 25);
		status.ApplyDamage (50, Vector3.zero, 0);
		Vector3 died = zombie.transform.position;
		Engine.Frame ();
		// Two hits of 50 take its 100 health and score 1; a further hit while dead leaves the
		// score at 1.
		Assert.Equal (("dead", 1), (Controller (zombie), GAMEStates.score));
		status.ApplyDamage (50, Vector3.zero, 0);
		Assert.Equal (1, GAMEStates.score);
		Engine.Frames (29);
		// Twenty-nine frames after death it reappears at an offset of (backX, 0, backZ) from where
		// it died, has already walked one frame, 0.4 along its way, and has its 100 health back.
		Assert.Equal (0, Vector3.Distance (died + new Vector3 (backX, 0, backZ) + way * 0.4f, zombie.transform.position), 3);
		Assert.Equal (("walk", 100), (Controller (zombie), status.health));
		status.ApplyDamage (50, Vector3.zero, 0);
		Engine.Frame ();
		Assert.Equal ("hit", Controller (zombie));
	}

	[Fact]
	public void SpawnerFillsSlots0To5After30To200FramesAndRefillsADestroyedOne ()
	{
		Load ("Demo 1");
		// Load has already run one frame, so frames starts at 1 and each step runs due - frames
		// more before checking that the count is unchanged, then one more that adds the next
		// zombie.
		int frames = 1;
		var spawner = Find<creatEnemywithRocketlancher> ();
		GameObject[] Zombies () => Engine.objects.Where (g => g.GetComponent<Status> () && g.tag != "civilian").ToArray ();
		foreach (int due in new[] { 30, 70, 100, 140, 170, 200 }) {
			int filled = Zombies ().Length;
			Engine.Frames (due - frames);
			Assert.Equal (filled, Zombies ().Length);
			Engine.Frame ();
			frames = due + 1;
			GameObject spawned = Zombies ()[^1];
			Assert.Equal (spawner.positions[filled].position, spawned.transform.position);
			// The spawn at position 0 has a yaw of 0; later ones take their position's yaw.
			Assert.Equal (filled == 0 ? 0 : spawner.positions[filled].eulerAngles.y, spawned.transform.eulerAngles.y, 2);
		}
		GameObject first = Zombies ()[0];
		// Destroying a zombie leaves a gap that the spawner refills within two frames with a new
		// object.
		Object.Destroy (first);
		Engine.Frames (2);
		Assert.Equal (6, Zombies ().Length);
		Assert.DoesNotContain (first, Zombies ());
	}

	[Fact]
	public void EnemyTurnsTowardItsTargetAndAwayFromAnObstacleAheadThenBackOncePast ()
	{
		Load ("Demo 1");
		EnemyAI enemy = Find<EnemyAI> ();
		// A target 100 units to the right turns it to between 20 and 89 degrees within 25 frames.
		enemy.target.transform.position = enemy.transform.position + new Vector3 (100, 0, 0);
		Engine.Frames (25);
		Assert.InRange (enemy.transform.eulerAngles.y, 20, 89);
		enemy.target.transform.position = enemy.transform.position + new Vector3 (0, 0, 1000);
		// Placed facing +z at (-300, 2, -140), it turns aside by 5 to 30 degrees; started from z
		// -200, it turns back to between 340 and 359 once past z 10.
		enemy.transform.position = new Vector3 (-300, 2, -140);
		enemy.transform.rotation = Quaternion.identity;
		Engine.Frames (5);
		Assert.InRange (enemy.transform.eulerAngles.y, 5, 30);
		enemy.transform.position = new Vector3 (-300, 2, -200);
		enemy.transform.rotation = Quaternion.identity;
		RunUntil (() => enemy.transform.position.z > 10);
		Engine.Frames (100);
		Assert.InRange (enemy.transform.eulerAngles.y, 340, 359);
	}
}
