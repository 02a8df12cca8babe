/*
 * Pulses a button's scale between minScale and 1 on a sine wave, and holds a shrunk scale while it
 * is pressed.
 */
using UnityEngine;

public class ButtonAnimator : MonoBehaviour {
  public Transform buttonToScale;
  public float minScale = .8f;
  public float speed = 1.0f;
  private bool scaleInUpdate = true;
  private void Start() {
    if (buttonToScale == null) {
      buttonToScale = transform;
    }
  }
  private void Update() {
    if (scaleInUpdate) {
      float scaleRange = 1.0f - minScale;
      float halfRange = scaleRange / 2;
      // With minScale .8, halfRange is .1, so y runs from 0 to .2 and the scale from .8 to 1.
      float y = (Mathf.Sin(Time.time * speed) * halfRange) + halfRange;
      float actualScale = minScale + y;
      buttonToScale.localScale = Vector3.one * actualScale;
    }
  }
  private void OnMouseDown() {
    scaleInUpdate = false;
    // Shrinks whatever scale the pulse had reached by a tenth; pulsing resumes on release.
    buttonToScale.localScale *= .9f;
  }
  private void OnMouseUp() {
    scaleInUpdate = true;
  }
}
