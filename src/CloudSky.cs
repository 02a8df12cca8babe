/*
 * Fills the object with a random number of clones of a cloud template, spread across a horizontal
 * band with jittered height, depth and size, then removes the template.
 */
using UnityEngine;
public class CloudSky : MonoBehaviour {
  public GameObject cloudPrefab;
  public int minCloudBalls = 10;
  public int maxCloudBalls = 20;
  public float xRange = 2f;
  public float yRange = .2f;
  public float minSize = .7f;
  public float maxSize = 1.05f;
  public float minOpacity = .95f;
  public float maxYMovement = .1f;
  public GoEaseType cloudMovementType = GoEaseType.BackInOut;
  public float movementDuration = 10;
  private void Start() {
    createCloudBalls();
  }

  private void createCloudBalls() {
    GoTweenConfig iterateUp =
      new GoTweenConfig().setEaseType(cloudMovementType).localPosition(Vector3.up * maxYMovement, true)
        .setIterations(-1);
    iterateUp.loopType = GoLoopType.PingPong;
    GoTweenConfig iterateDown =
      new GoTweenConfig().setEaseType(cloudMovementType).localPosition(Vector3.up * -maxYMovement, true)
        .setIterations(-1);
    iterateDown.loopType = GoLoopType.PingPong;
    // The int overload excludes the maximum, so the count runs from minCloudBalls to maxCloudBalls
    // minus one.
    int totalCloudCount = Random.Range(minCloudBalls, maxCloudBalls);
    for (int i = 0; i < totalCloudCount; i++) {
      // Lower indices spread evenly: with 10 clouds, i from 0 to 5 gives ratios 0, .2 up to 1.0,
      // while indices 6 to 9 are above half and get random ratios.
      float spreadRatio = (float)(i * 2) / totalCloudCount;
      bool isUpperHalf = i > totalCloudCount / 2;
      if (isUpperHalf) {
        spreadRatio = Random.Range(0f, 1f);
      }
      GameObject cloud = Instantiate(cloudPrefab);
      // Maps the ratio 0 to 1 onto -xRange to xRange, plus a jitter of at most .02 times xRange.
      float randX = (-xRange) + (spreadRatio + Random.Range(0f, .01f)) * 2 * xRange;
      float randY = Random.Range(-yRange, yRange);
      // Depth follows height: y .2 gives z -.08, and y -.2 gives z -.12.
      float randZ = -(1 - randY) * .1f;
      Vector3 cloudPosition = new Vector3(randX, randY, randZ);
      cloud.transform.parent = transform;
      cloud.transform.localPosition = cloudPosition;
      cloud.transform.localScale = cloudPrefab.transform.localScale * Random.Range(minSize, maxSize);
    }
    Destroy(cloudPrefab.gameObject);
  }
}
