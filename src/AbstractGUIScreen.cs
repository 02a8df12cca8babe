/*
 * Screen base: show activates the object, then runs the subclass onShow; onFinishHide deactivates
 * it when a hide tween completes.
 */
using UnityEngine;
public abstract class AbstractGUIScreen : MonoBehaviour {
  public void show() {
    beforeShow();
    onShow();
  }
  protected abstract void onShow();
  public abstract void hide();
  public void onFinishHide(AbstractGoTween agt) {
    gameObject.SetActive(false);
  }
  public void beforeShow() {
    gameObject.SetActive(true);
  }
}
