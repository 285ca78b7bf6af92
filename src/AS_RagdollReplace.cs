/*
 * Holds LootAtObject, which falls back to the root GameObject at Start if left unset.
 */
using UnityEngine;

public class AS_RagdollReplace : MonoBehaviour
{
	public GameObject LootAtObject;
	private void Start ()
	{
		if (LootAtObject == null) {
			LootAtObject = transform.root.gameObject;
		}
	}
}
