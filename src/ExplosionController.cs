/*
 * Breaks a planet body into a burst of pooled pieces. createParticles must run first: it caches
 * the collider and face, then builds inactive pieces that use the player's sprite and a tinted
 * trail material. Explode throws every piece outward from the current position with random angle,
 * impulse, offset and scale, adding the body's velocity. It then may stop time and schedule a
 * respawn, hides the body, tells planet-destroyer trackers when an enemy dies, and deactivates
 * this object. KillPlayerInstantlyWithoutRespawn does the teardown with no pieces.
 */
using Syrolin;
using UnityEngine;

public class ExplosionController : MonoBehaviour {
	CircleCollider2D circleCollider;
	SpriteRenderer spriteRenderer;
	GameObject particleContainer;
	
	[SerializeField]
	GameObject redPiecePrefab;
	[SerializeField]
    float startRadius,
          forceMin,
          forceMax,
          sizeMin,
          sizeMax;


    [SerializeField] private bool forceRespawn = true;
	[SerializeField] int pieceAmount;
	[SerializeField] Material trailMaterial;
	[SerializeField] VariableSound explosionSound;
	
	GameObject[] particles;
	
	FacialExpressions facialExpressions;

	void Start(){
	}
	
	/// <summary>
	/// This is the first method called when player is created
	/// It generates pool of particles that will be used later
	/// </summary>
	public void createParticles(PlayerData playerData){
		circleCollider = GetComponent<CircleCollider2D>();
		facialExpressions = GetComponent<FacialExpressions>();
		spriteRenderer = this.facialExpressions.Body;

        // The pool is built only once; later calls reuse it and ignore the new sprite and colour.
        if (particleContainer == null)
        {
            particleContainer = new GameObject("[" + name + "Explosion Particles]");
            // Parented beside this object rather than under it, so the pieces stay active after
            // Explode deactivates it.
            particleContainer.transform.parent = transform.parent;

            // Tints a copy so the material asset keeps its colour; all pieces share this one copy.
            trailMaterial = Instantiate(trailMaterial);
            trailMaterial.color = playerData.ParticleColor;

            particles = new GameObject[pieceAmount];
            for (int i = 0; i < pieceAmount; i += 1)
            {
                particles[i] = Instantiate(redPiecePrefab, transform.position, Quaternion.identity, particleContainer.transform);
                particles[i].GetComponent<SpriteRenderer>().sprite = playerData.InGamesprite;
                particles[i].GetComponent<TrailRenderer>().sharedMaterial = trailMaterial;
                particles[i].SetActive(false);
            }
        }
	}
	
	public void Explode(){
		//dont do anything if component is disabled
		if(isActiveAndEnabled && Time.timeScale > 0){
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(explosionSound, GameObjectSingleton<GameInformation>.Instance.GlobalVolumeEffects);

			for(int i = 0; i < pieceAmount;i = i + 1){
                // The int overload is used, so the angle is a whole degree from 0 to 359.
                float angle = UnityEngine.Random.Range(0, 360);
				float force = Random.Range(forceMin, forceMax);
				float size = Random.Range(sizeMin, sizeMax); ;
				
				particles[i].SetActive(true);
				particles[i].transform.position = transform.position;
				particles[i].transform.eulerAngles = transform.eulerAngles;
				particles[i].transform.RotateAround(transform.position, Vector3.forward, angle);
				
				Vector3 vel = GetComponent<Rigidbody2D>().velocity;
				// Impulse is the body's velocity plus the piece's up direction times force:
				// velocity (2, 0) with an upward piece and force 5 gives (2, 5).
				particles[i].GetComponent<Rigidbody2D>().AddForce(vel + particles[i].transform.up * force, ForceMode2D.Impulse);
				// The scatter offset is applied in the piece's rotated local space, after the
				// impulse.
				particles[i].transform.Translate(new Vector2(Random.Range(-startRadius, startRadius), Random.Range(-startRadius, startRadius)));
				particles[i].transform.localScale = new Vector3(size, size, size);
			}

		    // Respawn needs both forceRespawn and a running game; the burst happens either way.
		    if (forceRespawn && Game.instance.gameIsRunning)
		    {
		        Game.instance.StopTime();
		        Game.instance.RespawnPlayerAfterDelay();
		    }
		    circleCollider.enabled = false;
			facialExpressions.ShowBody(false);

			if ( this.CompareTag("Enemy"))
			{
				PlanetDestroyerAchievement[] achievementTrackers = FindObjectsOfType<PlanetDestroyerAchievement>();
				foreach ( var tracker in achievementTrackers )
				{
					tracker.EnemyPlanetDied();
				}
			}

			// turn off this gameobject, so that only the particles are falling down
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// No sound, pieces, timeScale check or enemy notice; with forceRespawn, time stops and the
	/// respawn is immediate rather than delayed.
	/// </summary>
	public void KillPlayerInstantlyWithoutRespawn()
    {
	    if (isActiveAndEnabled)
	    {
		    if (forceRespawn)
		    {
			    Game.instance.StopTime();
			    Game.instance.RespawnPlayerImmediately();
		    }
		    circleCollider.enabled = false;
		    facialExpressions.ShowBody(false);

		    this.gameObject.SetActive(false);
	    }
	}
}
