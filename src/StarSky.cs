/*
 * Scatters star clones at random inside a rectangle, with the count set by area times density and
 * a random scale per star, then removes the template.
 */
using System.Collections;

using UnityEngine;
public class StarSky : MonoBehaviour {
  public GameObject starPrefab;
  private GameObject[] stars;
  private GoTweenConfig starBlink1;
  private GoTweenConfig starBlink2;
  [SerializeField]
  private float density;
  [SerializeField]
  private float xMin;
  [SerializeField]
  private float xMax;
  [SerializeField]
  private float yMin;
  [SerializeField]
  private float yMax;
  public float minScale = .5f;
  public float maxScale = 1f;
  public int minStars = 10;
  public int maxStars = 20;
  public float minOpacity = .8f;
  private void Start() {
    createStars();
    starBlink1 = new GoTweenConfig().setEaseType(GoEaseType.ExpoInOut).scale(.2f, true).setIterations(2);
    starBlink1.loopType = GoLoopType.PingPong;
    starBlink2 =
      new GoTweenConfig().setEaseType(GoEaseType.ExpoInOut).colorProp("color", new Color(0, 0, 0, 255), true)
        .setIterations(2);
    starBlink2.loopType = GoLoopType.PingPong;
    StartCoroutine(blink());
  }
  private void createStars() {
    float xWidth = xMax - xMin;
    float yWidth = yMax - yMin;
    // Example: x from -5 to 5, y from 0 to 4 and density .5 give 20 stars; a zero-width area gives
    // none.
    int starCount = Mathf.RoundToInt(xWidth * yWidth * density);
    stars = new GameObject[starCount];
    for (int i = 0; i < starCount; i++) {
      GameObject star = Instantiate(starPrefab);
      stars[i] = star;
      float randX = xMin + Random.Range(0f, xWidth);
      float randY = yMin + Random.Range(0f, yWidth);
      // Depth comes from the template's world z, so every star shares its layer.
      Vector3 starPosition = new Vector3(randX, randY, starPrefab.transform.position.z);
      star.transform.parent = transform;
      // Scale is the template's local scale times a random factor between minScale and maxScale.
      star.transform.localScale = starPrefab.transform.localScale * Random.Range(minScale, maxScale);
      // Position is set in world space after parenting, so the parent's transform does not shift
      // the stars.
      star.transform.position = starPosition;
    }
    Destroy(starPrefab.gameObject);
  }
  private IEnumerator blink() {
    yield return 0;
  }
}
