/*
 * Keeps a transform aimed at the player. One coroutine checks every 0.1 s for a PlayerResetter to
 * use as the target, then hands off to a per-frame look loop. That loop hands back to the search
 * if the target disappears.
 */
using System.Collections;
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
	[SerializeField]
	private Transform objectToRotate;

	[SerializeField]
	private Transform targetPlayer;

	[SerializeField]
	private float minimumAngle;

	[SerializeField]
	private float maximumAngle = 180f;

	private void OnEnable()
	{
		StartCoroutine(FindPlayer());
	}

	private IEnumerator FindPlayer()
	{
		while (targetPlayer == null)
		{
			PlayerResetter playerResetter = UnityEngine.Object.FindObjectOfType<PlayerResetter>();
			if (playerResetter != null)
			{
				targetPlayer = playerResetter.transform;
			}
			// This wait still runs after a target is found, so looking can start up to 0.1 s
			// later.
			yield return new WaitForSeconds(0.1f);
		}
		StartCoroutine(Look());
	}

	private IEnumerator Look()
	{
		while (targetPlayer != null)
		{
			Vector2 LookAtPoint = new Vector2(targetPlayer.transform.position.x, targetPlayer.transform.position.y);
			// The Vector2 becomes a point with z set to zero, so the forward axis aims at the
			// player's position in that plane.
			objectToRotate.transform.LookAt(LookAtPoint);
			// The x angle, taken as -180 to 180 so a pitch upward is negative, is clamped to between
			// minimumAngle and maximumAngle, which is 0 to 180 by default.
			float x = Mathf.Clamp(Mathf.DeltaAngle(0f, objectToRotate.localEulerAngles.x), minimumAngle, maximumAngle);
			objectToRotate.transform.localEulerAngles = new Vector3(x, objectToRotate.localEulerAngles.y, objectToRotate.localEulerAngles.z);
			yield return null;
		}
		StartCoroutine(FindPlayer());
	}
}
