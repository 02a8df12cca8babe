/*
 * A KillsPlayer projectile that, on its first collision, plays its child particle effect and
 * removes its own collider, body, sprite and this script.
 */
using UnityEngine;

public class Bullet : KillsPlayer
{
	private ParticleSystem particle;

	private bool hasCollided;

	private void Start()
	{
		particle = GetComponentInChildren<ParticleSystem>();
	}

	protected override void AnyCollision(Collision2D coll)
	{
		if (!hasCollided)
		{
			particle.Play();
			UnityEngine.Object.Destroy(GetComponent<Collider2D>());
			UnityEngine.Object.Destroy(GetComponent<Rigidbody2D>());
			UnityEngine.Object.Destroy(GetComponent<SpriteRenderer>());
			hasCollided = true;
			UnityEngine.Object.Destroy(this);
		}
	}
}
