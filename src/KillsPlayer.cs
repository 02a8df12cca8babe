/*
 * Explodes a player it hits unless that player is already in its goal, and explodes enemies when
 * killsEnemies is set. Each player kill is logged to analytics. AnyCollision then runs for every
 * collision so subclasses such as Bullet can react.
 */
using UnityEngine;

public class KillsPlayer : MonoBehaviour
{
	private bool currentlyHandlingKill;

	[SerializeField]
	private bool killsEnemies = true;

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			NeedsToGetToGoal needsToGetToGoal = coll.gameObject.GetComponent<NeedsToGetToGoal>();
			// Players without a NeedsToGetToGoal component are killed unconditionally.
			if (needsToGetToGoal != null)
			{
				if (!needsToGetToGoal.IsInGoal)
				{
					PlayerTriggered(coll);
				}
			}
			else
			{
				PlayerTriggered(coll);
			}
		}
		else if (coll.gameObject.tag == "Enemy" && killsEnemies)
		{
			coll.gameObject.GetComponent<ExplosionController>().Explode();
		}
		AnyCollision(coll);
	}

	protected virtual void PlayerTriggered(Collision2D coll)
	{
		coll.gameObject.GetComponent<ExplosionController>().Explode();
		AnalyticsManager.Died(coll.transform.position);
	}

	protected virtual void AnyCollision(Collision2D coll)
	{
	}
}
