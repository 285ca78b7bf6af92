/*
 * On a body hit, damages the root's Status by bullet Damage with a forward push, passes 0 or 1 at
 * random, and plays audio.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/Hiters/Body")]
public class Hit_Body : AS_BulletHiter
{
	public override void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
		if(RootObject.GetComponent<Status>()){
			RootObject.GetComponent<Status>().ApplyDamage(bullet.Damage,bullet.transform.forward*bullet.HitForce,Random.Range(0,2));
		}
		AddAudio(hit.point);
		base.OnHit (hit, bullet);
	}
}
