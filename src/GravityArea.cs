/*
 * Sets a body's gravity scale to the configured value while it overlaps this trigger, and restores
 * its earlier scale when it leaves. The dictionary holds each body's original scale from enter to
 * exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class GravityArea : MonoBehaviour
{
	[SerializeField]
	private float gravityScaleInTrigger;

	private Dictionary<Rigidbody2D, float> initialGravityScales = new Dictionary<Rigidbody2D, float>();

	private void OnTriggerEnter2D(Collider2D coll)
	{
		Rigidbody2D attachedRigidbody = coll.attachedRigidbody;
		// A second enter without an exit (a body with two colliders) keeps the scale recorded first.
		if (!initialGravityScales.ContainsKey(attachedRigidbody))
			initialGravityScales.Add(attachedRigidbody, attachedRigidbody.gravityScale);
		attachedRigidbody.gravityScale = gravityScaleInTrigger;
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		float initialScale;
		Rigidbody2D attachedRigidbody = other.attachedRigidbody;
		// A body with no recorded entry keeps its current scale.
		if (initialGravityScales.TryGetValue(attachedRigidbody, out initialScale))
		{
			attachedRigidbody.gravityScale = initialScale;
			initialGravityScales.Remove(attachedRigidbody);
		}
	}
}
