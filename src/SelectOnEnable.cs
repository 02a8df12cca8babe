/*
 * Gives UI selection to this object's Button each time it becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectOnEnable : MonoBehaviour {

	void OnEnable () {
		GetComponent<Button>().Select();
	}
}
