/*
 * Camera preset that detaches from the bullet near impact. Shoot clears InAction and Follow, and
 * first detection puts the camera beside and behind the bullet. Target detection drops the
 * camera's objects and aims at the impact point, and the hit turns Follow on with no object. With
 * no ActionCam each override returns before anything else; otherwise it forwards to the base.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/ActionPresets/Fast Hit")]
public class AP_FastHit : AS_ActionPreset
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
			// Both camera objects are cleared before SetLookAtPosition aims at the fixed impact
			// point.
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			ActionCam.SetLookAtPosition(point);
			// The camera is placed one unit right of the impact point and two units back along the
			// bullet's path.
			ActionCam.SetPosition(point + bullet.transform.right - bullet.transform.forward * 2, false);
		}
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if (!ActionCam)
            return;
		
		if (!ActionCam.HitTarget) {
			ActionCam.Follow = true;
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			ActionCam.ActionBullet(3);
			ActionCam.SlowmotionNow(0.2f, 3);
		}
		base.TargetHited (bullet, target, point);
	}
}
