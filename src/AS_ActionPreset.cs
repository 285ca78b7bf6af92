using UnityEngine;

/// <summary>
/// Base of the camera presets on a bullet prefab. The prefab cannot hold the scene's action camera,
/// so it is found when the bullet starts.
/// </summary>
public class AS_ActionPreset : MonoBehaviour
{
	public AS_ActionCamera ActionCam;

	private void Start ()
	{
		if (ActionCam == null) {
			ActionCam = (AS_ActionCamera)FindObjectOfType (typeof(AS_ActionCamera));
		}
	}

	public virtual void Shoot (GameObject bullet)
	{
		// The presets' once-per-shot branches read these flags, so each shot starts clear.
		ActionCam.Detected = false;
		ActionCam.HitTarget = false;
		ActionCam.LengthOffset = 0;
	}

	public virtual void FirstDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		ActionCam.Detected = true;
	}

	public virtual void TargetDetected (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		ActionCam.Detected = true;
	}

	public virtual void TargetHited (AS_Bullet bullet, AS_BulletHiter target, Vector3 point)
	{
		ActionCam.HitTarget = true;
	}
}
