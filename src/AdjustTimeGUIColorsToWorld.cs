/*
 * Waits each physics step for a Level to exist, then paints the timer text and background with
 * that world's interface colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustTimeGUIColorsToWorld : MonoBehaviour {
  public Image timerBg;
  public Text text;
  private Level level;
  private void Start() {
  }
  private void FixedUpdate() {
    if (level == null) {
      level = GameObject.FindObjectOfType<Level>();
      if (level != null) {
        adjustTimerBgColorToWorld(level.GetWorldData.InterfaceColor, level.GetWorldData.InterfaceBackgroundColor);
        // Removing just this component ends the polling once the colors are applied.
        Destroy(this);
      }
    }
  }
  private void adjustTimerBgColorToWorld(Color textColor, Color bgColor) {
    timerBg.color = bgColor;
    text.color = textColor;
  }
}
