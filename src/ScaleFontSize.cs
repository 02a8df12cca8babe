/*
 * Scales a TextMesh font once at start by screen width over designedForWidth: size 20 on a
 * 640-wide screen becomes 40, truncated to an int.
 */
using UnityEngine;

public class ScaleFontSize : MonoBehaviour {
  private TextMesh textMesh;
  private float startFont;
  public float designedForWidth = 320f;
  private void Start() {
    textMesh = GetComponent<TextMesh>();
    startFont = textMesh.fontSize;
    scaleText();
  }
  private void scaleText() {
    textMesh.fontSize = (int)(startFont * (Screen.width / designedForWidth));
  }
}
