/*
 * Destroys its own GameObject on Awake, unconditionally.
 */
using UnityEngine;

public class DestroyIfNotPc : MonoBehaviour {
	private void Awake() {
		Destroy(gameObject);
	}
}
