using UnityEngine;

/// <summary>
/// Flies straight along its forward and tells the preset beside it what it sees and hits.
/// </summary>
public class AS_Bullet : MonoBehaviour
{
	public int Damage = 50;
	public float HitForce = 100;
	float speed = 300;
	float lifeTime = 3;
	float detectRange = 10;
	AS_ActionPreset preset;
	bool shot;

	private void Start ()
	{
		preset = GetComponent<AS_ActionPreset> ();
		Destroy (gameObject, lifeTime);
	}

	// The shot starts on the first frame, once the preset has found the action camera.
	private void Update ()
	{
		RaycastHit hit;
		AS_BulletHiter target;
		if (!shot) {
			shot = true;
			preset.Shoot (gameObject);
			target = Ahead (float.PositiveInfinity, out hit);
			if (target) {
				preset.FirstDetected (this, target, hit.point);
			}
		}
		float step = speed * Time.deltaTime;
		// Starts a unit behind: a target that walks into the slowed bullet is hit too.
		target = Ahead (step, out hit, 1);
		if (hit.collider) {
			if (target) {
				target.OnHit (hit, this);
				preset.TargetHited (this, target, hit.point);
			}
			Destroy (gameObject);
			return;
		}
		target = Ahead (detectRange, out hit);
		if (target) {
			preset.TargetDetected (this, target, hit.point);
		}
		transform.position += transform.forward * step;
	}

	AS_BulletHiter Ahead (float range, out RaycastHit hit, float behind = 0)
	{
		if (Physics.Raycast (transform.position - transform.forward * behind, transform.forward, out hit, range + behind)) {
			return hit.collider.GetComponent<AS_BulletHiter> ();
		}
		return null;
	}
}
