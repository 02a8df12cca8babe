/*
 * Holds a readyToDraw flag that SetState copies its argument into.
 */
using UnityEngine;

public class DrawPlatformCanvasButton : MonoBehaviour {
	public bool readyToDraw { get; set; }

	public void SetState(bool state) {
		if(state) {
			readyToDraw = true;
		}
		else {
			readyToDraw = false;
		}
	}
}
