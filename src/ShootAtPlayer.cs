using UnityEngine;

/// <summary>
/// Fires a bullet from the muzzle toward the main player (straight along the muzzle's up when
/// there is none in play).
/// </summary>
public class ShootAtPlayer : MonoBehaviour
{
	[SerializeField]
	private GameObject bulletPrefab;

	[SerializeField]
	private Transform muzzle;

	[SerializeField]
	private float bulletSpeed = 5f;

	[SerializeField]
	private VariableSound shotSound;

	public void Shoot()
	{
		Transform origin = muzzle != null ? muzzle : transform;
		Vector3 direction = origin.up;
		foreach ( PlayerResetter player in FindObjectsOfType<PlayerResetter>() )
		{
			if ( player.MainPlayer )
			{
				direction = (player.transform.position - origin.position).normalized;
			}
		}
		GameObject bullet = Instantiate(bulletPrefab, origin.position, Quaternion.identity);
		bullet.GetComponent<Rigidbody2D>().velocity = direction * bulletSpeed;
		if ( shotSound != null )
		{
			Syrolin.GameObjectSingleton<SoundSpawner>.Instance.PlaySound(shotSound, origin.position, GameInformation.Instance.GlobalVolumeEffects);
		}
	}
}
