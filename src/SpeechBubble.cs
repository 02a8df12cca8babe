/*
 * Shows queued text bubbles above or below a followed object and plays a looping talking sound
 * while each one is visible. Callers queue BubbleText entries through Say, and a single
 * TalkingRoutine drains the queue one bubble at a time, with StopTalking clearing everything. Each
 * frame Update moves the bubble onto its target and flips it below the target near the top of the
 * screen, or back above it lower down. The flip uses Go tweens plus a pivot coroutine, and
 * StopTweens cancels them before a new flip or a new bubble so that two transitions never run at
 * once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Entry in the speech queue: Words is a localization key resolved by Loca.Get at display time, and
/// DisplayTime is the number of seconds it stays shown.
/// </summary>
[System.Serializable]
public class BubbleText {
  /// <summary>
  /// The constructor does not set this, so it is 0 for bubbles built in code; serialized lists such
  /// as sayOnStart can set it per entry in the Inspector.
  /// </summary>
  public float InitialDelay;
  public string Words;
  public float DisplayTime;
  public BubbleText (string _words, float _displayTime) {
    Words = _words;
    DisplayTime = _displayTime;
  }
}

public class SpeechBubble : MonoBehaviour {
  [SerializeField]
  public bool MainPlayer;

  [SerializeField]
  private float sayOnStartDelay;
  [SerializeField]
  private List<BubbleText> sayOnStart = new List<BubbleText> ();
  [SerializeField]
  private float delayBetweenBubbles = 0.3f;
  /// <summary>
  /// Holds the pending bubbles; TalkingRoutine always shows and removes index 0, so the list works
  /// as a FIFO queue.
  /// </summary>
  private List<BubbleText> queuedBubbles = new List<BubbleText> ();
  private readonly int animatorId = Animator.StringToHash ("active");
  [SerializeField]
  private Transform followTarget;
  [SerializeField]
  private Animator animator;
  [SerializeField]
  private Text textField;
  /// <summary>
  /// Null while no bubble queue is being processed; Say uses this to start only one TalkingRoutine
  /// at a time.
  /// </summary>
  private Coroutine talkingRoutine;
  private Coroutine soundRoutine;
  private Camera mainCamera;
  private float screenHeight;
  /// <summary>
  /// Screen-space height of this object divided by screen height, so 0 is the bottom of the screen
  /// and 1 the top.
  /// </summary>
  private float heightPercentage;
  [SerializeField]
  private Transform pivot;
  [SerializeField]
  private Transform point;
  /// <summary>
  /// True while the bubble sits above its target; Update compares this with heightPercentage to
  /// decide whether to flip.
  /// </summary>
  private bool upState = true;
  private List<GoTween> tweens = new List<GoTween> ();
  [SerializeField]
  private float transitionTime = 0.8f;
  private Coroutine pivotTweenRoutine;
  [SerializeField]
  private RectTransform speechBubbleRect;
  [SerializeField]
  private Transform pivotUpperTarget;
  [SerializeField]
  private Transform pivotLowerTarget;

  public Transform FollowTarget {
    get {
      return followTarget;
    }

    set {
      followTarget = value;
    }
  }

  [SerializeField]
  private VariableSound talkingSound;

  public VariableSound TalkingSound {
    get {
      return talkingSound;
    }

    set {
      talkingSound = value;
    }
  }

  [SerializeField]
  public bool FindMainPlayersVoice;

  private void Start () {
    mainCamera = Camera.main;
    screenHeight = Screen.height;
    CheckInitialOrientation ();
    if (sayOnStart.Count > 0) {
      StartCoroutine (SayAfterDelay ());
    }

    if (FindMainPlayersVoice) {
      TalkingSound = GameInformation.Instance.CurrentWorldData.PlayerPlanet.sound_Talking;
    }
  }

  /// <summary>
  /// Snaps the bubble to the correct side without tweening, using the same 0.7 threshold as
  /// Update's downward flip.
  /// </summary>
  private void CheckInitialOrientation () {
    CalculateHeightPercentage ();
    // Above 70% of screen height the bubble is placed below the target: the point is mirrored
    // vertically and the rect pivot moves to the top edge, so the bubble grows downward.
    if (heightPercentage > 0.7) {
      pivot.localPosition = pivotLowerTarget.localPosition;
      point.localScale = new Vector3 (1, -1, 1);
      speechBubbleRect.pivot = new Vector2 (speechBubbleRect.pivot.x, 1);
      upState = false;
    } else {
      pivot.localPosition = pivotUpperTarget.localPosition;
      point.localScale = new Vector3 (1, 1, 1);
      speechBubbleRect.pivot = new Vector2 (speechBubbleRect.pivot.x, 0);
      upState = true;
    }
  }

  private IEnumerator SayAfterDelay () {
    yield return new WaitForSeconds (sayOnStartDelay);
    Say (sayOnStart);
  }

  private void CalculateHeightPercentage () {
    // Projects the bubble's world position through the main camera; screenHeight is refreshed at
    // Start and on every Say.
    Vector3 screenPoint = mainCamera.WorldToScreenPoint (transform.position);
    heightPercentage = screenPoint.y / screenHeight;
  }

  private void Update () {
    if (followTarget != null) {
      transform.position = followTarget.position;
    }

    CalculateHeightPercentage ();

    // The two thresholds form a band: the bubble goes below above 0.7 and returns above only under
    // 0.5. At 0.6 it keeps its current side, so small movements near one line do not make it flip
    // back and forth.
    if (upState) {
      if (heightPercentage > 0.7) {
        StopTweens ();
        // Each flip replaces any running tweens and moves the pivot, the point scale and the rect
        // pivot together over transitionTime.
        tweens.Add (Go.to (pivot, transitionTime, new GoTweenConfig ().localPosition (pivotLowerTarget.localPosition).setEaseType (GoEaseType.Linear)));
        tweens.Add (Go.to (point, transitionTime, new GoTweenConfig ().scale (new Vector3 (1, -1, 1)).setEaseType (GoEaseType.Linear)));
        pivotTweenRoutine = StartCoroutine (TweenRectPivot (new Vector2 (speechBubbleRect.pivot.x, 1), transitionTime));
        upState = false;
      }
    } else {
      if (heightPercentage < 0.5) {
        StopTweens ();
        tweens.Add (Go.to (pivot, transitionTime, new GoTweenConfig ().localPosition (pivotUpperTarget.localPosition).setEaseType (GoEaseType.Linear)));
        tweens.Add (Go.to (point, transitionTime, new GoTweenConfig ().scale (new Vector3 (1, 1, 1)).setEaseType (GoEaseType.Linear)));
        pivotTweenRoutine = StartCoroutine (TweenRectPivot (new Vector2 (speechBubbleRect.pivot.x, 0), transitionTime));
        upState = true;
      }
    }
  }

  /// <summary>
  /// Destroys the active Go tweens and stops the rect-pivot coroutine, so a new flip or a snap in
  /// CheckInitialOrientation does not fight an older transition.
  /// </summary>
  private void StopTweens () {
    foreach (GoTween tween in tweens) {
      tween.destroy ();
    }
    tweens.Clear ();

    if (pivotTweenRoutine != null) {
      StopCoroutine (pivotTweenRoutine);
      pivotTweenRoutine = null;
    }
  }

  /// <summary>
  /// Interpolates the rect pivot from its current value. The final assignment lands exactly on
  /// newPivot, because the loop stops as soon as elapsed time reaches the duration.
  /// </summary>
  private IEnumerator TweenRectPivot (Vector2 newPivot, float time) {
    float elapsedTime = 0f;
    Vector2 startingPivot = speechBubbleRect.pivot;
    while (elapsedTime < time) {
      speechBubbleRect.pivot = Vector2.Lerp (startingPivot, newPivot, (elapsedTime / time));
      elapsedTime += Time.deltaTime;
      yield return null;
    }
    speechBubbleRect.pivot = newPivot;
    // Cleared on completion, so StopTweens does not try to stop a coroutine that has already
    // finished.
    pivotTweenRoutine = null;
    yield break;
  }

  public void Say (BubbleText bubbleText, bool interrupt = false) {
    // Refreshed here so that a screen resize since Start is picked up when the next speech begins.
    screenHeight = Screen.height;

    // An interrupt drops the current bubble and the whole queue first, so the new text is the only
    // thing left to say.
    if (interrupt) {
      StopTalking ();
    }

    queuedBubbles.Add (bubbleText);

    // If a routine is already running, it picks up the new entry from the shared queue on a later
    // loop pass.
    if (talkingRoutine == null) {
      talkingRoutine = StartCoroutine (TalkingRoutine (interrupt));
    }
  }

  public void Say (List<BubbleText> bubbleText, bool interrupt = false) {
    screenHeight = Screen.height;

    if (interrupt) {
      StopTalking ();
    }

    // Same flow as the single-bubble overload, but appends every entry in order.
    queuedBubbles.AddRange (bubbleText);

    if (talkingRoutine == null) {
      talkingRoutine = StartCoroutine (TalkingRoutine (interrupt));
    }
  }

  /// <summary>
  /// Plays the talking sound repeatedly, spacing each play by the clip length plus 0.1 s, until the
  /// summed time reaches maxtime. With a 0.4 s clip and maxtime 1, it plays at 0 and 0.5 s and then
  /// stops with time = 1.0. TalkingRoutine also stops it once the bubble hides.
  /// </summary>
  private IEnumerator SoundRoutine (float maxtime) {
    if (talkingSound != null) {
      float time = 0f;
      while (time < maxtime) {
        AudioSource source = SoundSpawner.Instance.PlaySound (talkingSound, GameInformation.Instance.GlobalVolumeEffects);
        yield return new WaitForSeconds (source.clip.length + 0.1f);
        time += source.clip.length + 0.1f;
      }
    }
  }

  private IEnumerator TalkingRoutine (bool interrupt) {
    // Waits one frame, so the first bubble appears no earlier than the next frame.
    yield return null;
    // After an interrupt, this leaves a short gap between the stopped speech and the new bubble.
    if (interrupt) {
      yield return new WaitForSeconds (delayBetweenBubbles);
    }

    while (queuedBubbles.Count > 0) {
      yield return new WaitForSeconds (queuedBubbles[0].InitialDelay);
      // Any flip still running is cancelled and the side is snapped, so each new bubble starts in
      // a settled position.
      StopTweens ();
      CheckInitialOrientation ();
      animator.SetBool (animatorId, true);
      soundRoutine = StartCoroutine (SoundRoutine (queuedBubbles[0].DisplayTime));
      // The wait object is built before RemoveAt, because it reads the entry at index 0. A bubble
      // with DisplayTime 1 and the default 0.3 gap stays visible for 1.3 s.
      WaitForSeconds delay = new WaitForSeconds (queuedBubbles[0].DisplayTime + delayBetweenBubbles);
      textField.text = Loca.Get (queuedBubbles[0].Words);
      queuedBubbles.RemoveAt (0);
      yield return delay;
      animator.SetBool (animatorId, false);
      if (soundRoutine != null) {
        StopCoroutine (soundRoutine);
        soundRoutine = null;
      }
      // The pause after hiding separates consecutive bubbles. Entries queued during any wait are
      // still handled, because the loop checks the queue count again on each pass.
      yield return new WaitForSeconds (delayBetweenBubbles);
    }
    // Reached only when the queue is empty, which lets the next Say start a fresh routine.
    talkingRoutine = null;
  }

  /// <summary>
  /// Stops both coroutines, empties the queue and hides the bubble at once. Clearing talkingRoutine
  /// lets a later Say start again.
  /// </summary>
  public void StopTalking () {
    if (talkingRoutine != null) {
      StopCoroutine (talkingRoutine);
      talkingRoutine = null;
    }

    if (soundRoutine != null) {
      StopCoroutine (soundRoutine);
      soundRoutine = null;
    }

    queuedBubbles.Clear ();
    animator.SetBool (animatorId, false);
  }
}
