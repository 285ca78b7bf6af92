/*
 * Moves a shared action camera through a bullet's flight. Shoot puts the camera just behind the
 * new bullet, and FirstDetected and TargetDetected keep it following and looking at the bullet
 * while applying slowmotion. TargetHited moves it onto the struck target. Each override returns at
 * once if there is no ActionCam, and otherwise ends by passing the event to the base preset.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/ActionPresets/Follow")]
public class AP_BulletFollowPreset : AS_ActionPreset
{
	public override void Shoot(GameObject bullet)
	{
		if (!ActionCam)
            return;

		ActionCam.InAction = false;
		ActionCam.ObjectLookAt = bullet;
		ActionCam.ObjectFollowing = bullet;
		ActionCam.SetPosition(bullet.transform.position-bullet.transform.forward, false);
		base.Shoot(bullet);
	}

	public override void FirstDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		// Shoot clears InAction, so this block runs on a detection after a shot unless something
		// has set the flag again.
		if (!ActionCam.InAction) {
			ActionCam.ObjectLookAt = bullet.gameObject;
			ActionCam.ObjectFollowing = bullet.gameObject;
			ActionCam.Follow = true;
			// For a bullet at the origin facing +Z with right along +X, this gives (1, 0, -2): one
			// unit to the right and two behind.
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right  - bullet.transform.forward*2, false);
			ActionCam.ActionBullet(10);
			ActionCam.SlowmotionNow(0.1f, 10);
		}
		base.FirstDetected(bullet, target, point);
	}
	
	public override void TargetDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		if (!ActionCam.HitTarget) {
			ActionCam.ObjectLookAt = bullet.gameObject;
			ActionCam.ObjectFollowing = bullet.gameObject;
			ActionCam.ActionBullet(10);
			ActionCam.SlowmotionNow(0.01f, 10);
			ActionCam.Follow = true;
			// With a Length of 5, this sets LengthOffset to -4.
			ActionCam.LengthOffset = -(ActionCam.Length - 1);
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right - bullet.transform.forward, ActionCam.Detected);
		}
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		ActionCam.Follow = false;
		ActionCam.ObjectFollowing = target.gameObject;
		ActionCam.ObjectLookAt = target.gameObject;
		ActionCam.ActionBullet(3);
			ActionCam.Slowmotion(0.05f, 3.2f);
		ActionCam.SetPosition(point + bullet.transform.right * 2, ActionCam.Detected);
		base.TargetHited (bullet, target, point);
	}
}
