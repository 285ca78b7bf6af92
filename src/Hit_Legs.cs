/*
 * Leg hits do the same as body hits: normal Damage, a push of forward times HitForce, then a
 * random 0 or 1 and audio.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Action Pack/Hiters/Legs")]
public class Hit_Legs : AS_BulletHiter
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
