/*
 * Slides the screen to showDestination on show and to hideDestination on hide, deactivating it
 * when the hide tween ends.
 */
using UnityEngine;
public class PositionAwayScreen : AbstractGUIScreen {
  public float duration = 2f;
  public Vector3 showDestination = Vector3.zero;
  public Vector3 hideDestination = Vector3.up * 10;
  public GoEaseType easeType = GoEaseType.ExpoInOut;
  protected override void onShow() {
    // Killing running tweens first stops a hide in flight from finishing and deactivating the
    // screen after it was shown again.
    Go.killAllTweensWithTarget(transform);
    Go.to(transform, duration, new GoTweenConfig().position(showDestination).setEaseType(easeType));
  }

  public override void hide() {
    Go.killAllTweensWithTarget(transform);
    Go.to(transform, duration,
      new GoTweenConfig().position(hideDestination).setEaseType(easeType).onComplete(onFinishHide));
  }
}
