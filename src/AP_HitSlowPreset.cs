/*
 * Camera preset that stays on the bullet up to the target. Shoot resets InAction and Follow, and
 * first detection sets the camera one unit right and two behind the bullet with Slowmotion(0.5,
 * 10). Target detection follows and looks at the bullet with SlowmotionNow(0.08, 3), and the hit
 * clears both camera objects. Without an ActionCam each method returns early; otherwise it hands
 * the event to the base preset.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/ActionPresets/Hit Slow")]
public class AP_HitSlowPreset : AS_ActionPreset
{
	public override void Shoot(GameObject bullet)
	{
		if (!ActionCam)
            return;
		
		ActionCam.InAction = false;
		ActionCam.Follow = false;
		base.Shoot(bullet);
	}

	public override void FirstDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		if (!ActionCam.InAction) {
		ActionCam.Follow = true;
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right  - bullet.transform.forward*2, false);
			ActionCam.Slowmotion(0.5f, 10);
		}
		base.FirstDetected(bullet, target, point);
	}
	
	public override void TargetDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		if (!ActionCam.HitTarget) {
			ActionCam.ObjectFollowing = bullet.gameObject;
			ActionCam.ObjectLookAt = bullet.gameObject;
			ActionCam.SlowmotionNow(0.08f, 3);
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right - bullet.transform.forward * 2, false);
			ActionCam.ActionBullet(10);
		}
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		// The hit reaction is skipped if HitTarget is already set.
		if (!ActionCam.HitTarget) {
			
			ActionCam.Follow = true;
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			ActionCam.ActionBullet(3);
			ActionCam.SlowmotionNow(0.1f, 3);
		}
		base.TargetHited (bullet, target, point);
	}
}
