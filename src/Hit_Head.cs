/*
 * On a head hit, passes triple Damage (10 becomes 30), a forward push and a fixed 2 to the root's
 * Status, then plays audio.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/Hiters/Head")]
public class Hit_Head : AS_BulletHiter
{
	public override void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
		if(RootObject.GetComponent<Status>()){
			RootObject.GetComponent<Status>().ApplyDamage(bullet.Damage*3,bullet.transform.forward*bullet.HitForce,2);

		}
		AddAudio(hit.point);
		base.OnHit (hit, bullet);
	}
}
