/*
 * When SetPosition is called, it sets local y from the object's own local x: y = baseYPosition -
 * yMultiplier · cos(π · x · xMultiplier).
 */
using UnityEngine;

public class CosWaveYPosition : MonoBehaviour {
	[SerializeField]
	private float baseYPosition;
	[SerializeField]
	private float baseHeight;
	[SerializeField]
	private float yMultiplier;
	[SerializeField]
	private float xMultiplier;

	private float phase;

	public void SetPosition() {
		phase = transform.localPosition.x * xMultiplier;
		// Example: x = 1 and xMultiplier = 1 give cos(π) = -1, so y = baseYPosition + yMultiplier.
		// At x = 0, y = baseYPosition - yMultiplier.
		float val = Mathf.Cos(phase * Mathf.PI) * yMultiplier * -1;
		Vector3 newPos = transform.localPosition;
		newPos.y = baseYPosition + val;
		transform.localPosition = newPos;
	}
}
