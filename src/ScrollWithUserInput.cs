/*
 * Scrolls a ScrollRect vertically while up or down is held, using unscaled time so it still moves
 * when the time scale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollWithUserInput : MonoBehaviour {
  private ScrollRect scrollRect;
  [SerializeField]
  private float speed = 1;
  private void Start() {
    scrollRect = GetComponent<ScrollRect>();
  }
  private void Update() {
    float oldPosition = scrollRect.verticalNormalizedPosition;
    if (InputManager.UpPressed) {
      // The step shrinks as content height grows: speed 1, a .02 second frame and height 1000 move
      // the position by .01.
      scrollRect.verticalNormalizedPosition = Mathf.Clamp01(oldPosition + (speed * Time.unscaledDeltaTime)
              / scrollRect.content.rect.height * 500);
    } else if (InputManager.DownPressed) {
      scrollRect.verticalNormalizedPosition = Mathf.Clamp01(oldPosition - (speed * Time.unscaledDeltaTime)
              / scrollRect.content.rect.height * 500);
    }
  }
}
