using UnityEngine;

public class ScaleFontSize : MonoBehaviour {
  private TextMesh myGuiText;
  private float startFont;
  public float designedForWidth = 320f;
  private void Start() {
    myGuiText = GetComponent<TextMesh>();
    startFont = myGuiText.fontSize;
    scaleText();
  }
  /// <summary>
  /// Runs once at Start. A 640-pixel-wide screen doubles a size designed for 320. The result is
  /// truncated to an int.
  /// </summary>
  private void scaleText() {
    myGuiText.fontSize = (int)(startFont * (Screen.width / designedForWidth));
  }
}
