using UnityEngine;

/// <summary>
/// The camera that the presets move during a shot: it follows ObjectFollowing at Length +
/// LengthOffset, looks at ObjectLookAt or else the look-at position, and holds the slow motion.
/// </summary>
public class AS_ActionCamera : MonoBehaviour
{
	public bool InAction;
	public bool Follow;
	public bool HitTarget;
	public bool Detected;
	public GameObject ObjectLookAt;
	public GameObject ObjectFollowing;
	public float Length = 5;
	public float LengthOffset;

	Vector3 positionTarget;
	Vector3 lookAtPosition;
	float timeScale = 1;
	float timeScaleTarget = 1;
	float actionEnd;
	float slowmotionEnd;

	private void Start ()
	{
		positionTarget = transform.position;
		lookAtPosition = transform.position + transform.forward;
	}

	public void SetPosition (Vector3 position, bool smooth)
	{
		positionTarget = position;
		if (!smooth) {
			transform.position = position;
		}
	}

	public void SetLookAtPosition (Vector3 position)
	{
		lookAtPosition = position;
	}

	// Durations are in real time, since the game clock is slowed down meanwhile.
	public void ActionBullet (float seconds)
	{
		InAction = true;
		actionEnd = Time.realtimeSinceStartup + seconds;
	}

	public void Slowmotion (float scale, float seconds)
	{
		timeScaleTarget = scale;
		slowmotionEnd = Time.realtimeSinceStartup + seconds;
	}

	public void SlowmotionNow (float scale, float seconds)
	{
		Slowmotion (scale, seconds);
		timeScale = scale;
	}

	// LateUpdate, because GAMEStates puts the time scale back to 1 in each unpaused Update; while
	// the game is paused its scale of 0 stands.
	private void LateUpdate ()
	{
		if (GAMEStates.ispauseActive)
			return;
		float now = Time.realtimeSinceStartup;
		if (InAction && now >= actionEnd) {
			InAction = false;
		}
		if (now >= slowmotionEnd) {
			timeScale = timeScaleTarget = 1;
		} else {
			timeScale += (timeScaleTarget - timeScale) * 0.5f;
		}
		Time.timeScale = timeScale;

		if (Follow && ObjectFollowing) {
			Vector3 away = transform.position - ObjectFollowing.transform.position;
			transform.position = ObjectFollowing.transform.position + away.normalized * (Length + LengthOffset);
		} else {
			transform.position += (positionTarget - transform.position) * 0.2f;
		}
		Vector3 lookAt = ObjectLookAt ? ObjectLookAt.transform.position : lookAtPosition;
		transform.rotation = Quaternion.LookRotation (lookAt - transform.position);
	}
}
