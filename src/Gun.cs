/*
 * Fires once through ShootAtPlayer when activated. A repeating gun re-arms after a cooldown of
 * speed seconds, while a one-shot gun re-arms only after it is deactivated.
 */
using System.Collections;
using UnityEngine;

public class Gun : AbstractInteractableLevelElement
{
	private ShootAtPlayer shootAtPlayer;

	private bool hasShot;

	private void Start()
	{
		shootAtPlayer = GetComponent<ShootAtPlayer>();
	}

	public override void Recalculate()
	{
		Debug.LogError("didnt recalculate");
	}

	protected override void elementUpdates()
	{
		if (base.Activated)
		{
			if (!hasShot)
			{
				shootAtPlayer.Shoot();
				if (!OneShot)
				{
					StartCoroutine(Cooldown());
				}
				hasShot = true;
			}
		}
		else if (OneShot)
		{
			hasShot = false;
		}
	}

	private IEnumerator Cooldown()
	{
		yield return new WaitForSeconds(base.speed);
		hasShot = false;
	}
}
