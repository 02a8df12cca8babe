/*
 * While the game is playing, any body with ShouldntFallOfScreen that touches this collider is
 * counted as a death at its position and the player respawns at once. Enter and stay both run the
 * same check, so a body that is already touching is still caught.
 */
using UnityEngine;
using Syrolin;

public class Catcher : MonoBehaviour
{
	Game game;
	
	void Start()
	{
		this.game = Game.instance;
	}
	
	void Update()
	{
		
	}
	
	void OnCollisionStay2D(Collision2D coll)
	{
		this.checkCollision(coll);
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		this.checkCollision(coll);
	}
	
	void checkCollision(Collision2D coll)
	{
		if ( this.game.Playing ) 
		{
            ShouldntFallOfScreen sfos = coll.gameObject.GetComponent<ShouldntFallOfScreen>();

            if (sfos != null)
            {
                AnalyticsManager.Died(coll.transform.position);
                game.RespawnPlayerImmediately();
            }
        }
	}
}
