/*
 * Camera preset in which, at target detection, the camera follows the target while still looking
 * at the bullet. Shoot resets InAction and Follow, and first detection applies Slowmotion(0.1, 10)
 * from behind the bullet. The hit clears both camera objects. Each override exits when there is no
 * ActionCam and otherwise ends with the base call.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/ActionPresets/Slow Hit")]
public class AP_SlowHitPreset : AS_ActionPreset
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
			ActionCam.Slowmotion(0.1f, 10);
		}
		base.FirstDetected(bullet, target, point);
	}
	
	public override void TargetDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		if (!ActionCam.HitTarget) {
			ActionCam.ObjectFollowing = target.gameObject;
			ActionCam.ObjectLookAt = bullet.gameObject;
			
			ActionCam.SlowmotionNow(0.08f, 3);
			// For an impact point P, the camera goes to P plus two units right and two units along
			// the bullet's forward direction, beyond the point on its path.
			ActionCam.SetPosition(point + bullet.transform.right * 2 + bullet.transform.forward * 2, false);
			ActionCam.ActionBullet(10);
		}
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		if (!ActionCam.HitTarget) {
			
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			ActionCam.ActionBullet(3);
			ActionCam.SlowmotionNow(0.1f, 3);
		}
		base.TargetHited (bullet, target, point);
	}
}
