using UnityEngine;

/// <summary>
/// A hit box; RootObject falls back to the hierarchy root when no object is assigned.
/// </summary>
public class AS_BulletHiter : MonoBehaviour
{
	public GameObject RootObject;
	public AudioClip Sound;

	private void Start ()
	{
		if (RootObject == null) {
			RootObject = transform.root.gameObject;
		}
	}

	public virtual void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
	}

	public void AddAudio (Vector3 point)
	{
		if (Sound) {
			AudioSource.PlayClipAtPoint (Sound, point);
		}
	}
}
