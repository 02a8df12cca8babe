/*
 * Drives a character's eyes and mouth from its physics state. Each physics step picks an
 * expression from speed and falling velocity, then a downward ray can override it when a Catcher
 * or Goal is below. Collisions and the goal trigger set stronger expressions and hold them with a
 * time lock, during which FixedUpdate changes nothing. PlaceFace positions the features and sets
 * the body sprite from PlayerData.
 */
using UnityEngine;

public class FacialExpressions : MonoBehaviour {
  [SerializeField]
  private SpriteRenderer body;
  public SpriteRenderer leftEye;
  public SpriteRenderer rightEye;
  public SpriteRenderer mouth;
  private Rigidbody2D myRigid;
  private Transform myTransform;
  /// <summary>
  /// Time.time until which the current expression is held; FixedUpdate skips all updates before it.
  /// </summary>
  private float faceLockedTime;
  public bool ingame = true;
  [SerializeField]
  private Sprite mouth_normal;
  [SerializeField]
  private Sprite mouth_o;
  [SerializeField]
  private Sprite mouth_content;
  [SerializeField]
  private Sprite eye_normal;
  [SerializeField]
  private Sprite eye_nipped;
  [SerializeField]
  private Sprite eye_sad;
  private PlanetSoundController planetSoundController;
  public bool Completed;
  public SpriteRenderer Body {
    get {
      return body;
    }
  }
  private void Start() {
    myRigid = GetComponent<Rigidbody2D>();
    myTransform = GetComponent<Transform>();
    planetSoundController = GetComponent<PlanetSoundController>();
  }
  public void PlaceFace(PlayerData playerData) {
    leftEye.transform.localPosition = new Vector2(playerData.EyeSpacing, playerData.EyeHeight);
    rightEye.transform.localPosition = new Vector2(-playerData.EyeSpacing, playerData.EyeHeight);
    mouth.transform.localPosition = new Vector2(0, -playerData.MouthHeight);
    body.sprite = playerData.sprite;
  }
  public void ShowBody(bool state) {
    body.enabled = state;
  }
  private void FixedUpdate() {
    // Example: speed .4 gives a content mouth and sad eyes; speed .2 gives a content mouth and
    // normal eyes held for .5 seconds; speed 5 while falling at y -4 gives nipped eyes.
    bool isLocked = Time.time < faceLockedTime;
    if (!isLocked) {
      Vector2 v = myRigid.velocity;
      float speed = Mathf.Abs(v.magnitude);
      if (speed < .5f) {
        contentMouth();
        if (speed < .3f) {
          normalEyes();
          lockFace(.5f);
        } else {
          sadEyes();
        }
      } else if (v.y < -3) {
        nippedEyes();
        // The int range 0 to 4 makes this a one-in-five chance per physics step; otherwise the
        // previous mouth stays.
        if (Random.Range(0, 5) == 0) {
          happyMouth();
        }
      } else {
        normalEyes();
        happyMouth();
      }
      // Runs last so that a Catcher or Goal below overrides the speed-based expression.
      checkSight();
    }
  }
  private void checkSight() {
    // Starts just below the object's pivot and casts straight down with no distance limit.
    Vector3 rayStart = myTransform.position + Vector3.up * -.23f;
    RaycastHit2D hit = Physics2D.Raycast(rayStart, -Vector2.up);
    if (hit.collider != null) {
      string hitTag = hit.collider.gameObject.tag;
      if (hitTag.Equals("Catcher")) {
        sadEyes();
        unhappyMouth();
      } else if (hitTag.Equals("Goal")) {
        happyEyes();
        contentMouth();
      }
    }
  }
  private void lockFace(float seconds) {
    faceLockedTime = Time.time + seconds;
  }
  private void nippedEyes() {
    setEyes(eye_nipped);
  }
  private void normalEyes() {
    setEyes(eye_normal);
  }
  private void sadEyes() {
    setEyes(eye_sad);
  }
  private void happyEyes() {
    // Both eyes take the mouth_normal sprite and end up turned 180 degrees, while setEyes turns
    // only the left eye.
    setEyes(mouth_normal);
    rotateEyes(180, 180);
  }
  private void setEyes(Sprite sprite) {
    // The first argument is the right eye's angle, so the left eye sits at 180 and the right at 0.
    rotateEyes(0, 180);
    leftEye.sprite = sprite;
    rightEye.sprite = sprite;
  }
  private void rotateEyes(int eulersZRight, int eulersZLeft) {
    Vector3 r = leftEye.transform.localEulerAngles;
    r.z = eulersZLeft;
    leftEye.transform.localEulerAngles = r;
    r = rightEye.transform.localEulerAngles;
    r.z = eulersZRight;
    rightEye.transform.localEulerAngles = r;
  }
  private void happyMouth() {
    setMouth(mouth_normal, false);
  }
  private void unhappyMouth() {
    setMouth(mouth_normal, true);
  }
  private void contentMouth() {
    setMouth(mouth_content, false);
  }
  private void setMouth(Sprite sprite, bool turn) {
    mouth.sprite = sprite;
    Vector3 r = mouth.transform.localEulerAngles;
    r.z = turn ? 180 : 0;
    mouth.transform.localEulerAngles = r;
  }
  private void OnCollisionEnter2D(Collision2D coll) {
    KillsPlayer killer = coll.gameObject.GetComponent<KillsPlayer>();
    Catcher catcher = coll.gameObject.GetComponent<Catcher>();
    // A KillsPlayer contact takes priority and holds the sad face for 2 seconds.
    if (killer != null) {
      sadEyes();
      unhappyMouth();
      lockFace(2f);
    } else {
      if (catcher == null) {
        // Catcher contacts make no sound and no face; other contacts above relative speed 1 play a
        // bump, and above 4 also show an open mouth for .5 seconds.
        if (coll.relativeVelocity.magnitude > 1) {
          if (planetSoundController != null) {
            planetSoundController.Bump(coll.relativeVelocity.magnitude);
          }
        }
        if (coll.relativeVelocity.magnitude > 4) {
          mouth.sprite = mouth_o;
          lockFace(.5f);
        }
      }
    }
  }
  private void OnTriggerEnter2D(Collider2D other) {
    // Fires only when this object is tagged Player and enters a Goal trigger.
    if (other.tag.Equals("Goal") && tag.Equals("Player")) {
      happyEyes();
      happyMouth();
      lockFace(2f);
      planetSoundController.FinishLevel();
    }
  }
}
