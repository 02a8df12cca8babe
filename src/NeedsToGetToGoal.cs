using UnityEngine;

/// <summary>
/// Marks a planet that has to reach the goal: entering the goal's trigger (an object with a
/// Portal) while the game runs puts it in the goal until the next game reset.
/// </summary>
public class NeedsToGetToGoal : MonoBehaviour
{
	private Game game;

	public bool IsInGoal { get; private set; }

	private void Start()
	{
		game = Game.instance;
		if ( game != null )
		{
			game.OnGameReset += HandleGameReset;
		}
	}

	private void OnDestroy()
	{
		if ( game != null )
		{
			game.OnGameReset -= HandleGameReset;
		}
	}

	private void HandleGameReset()
	{
		IsInGoal = false;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		Portal portal = other.GetComponentInParent<Portal>();
		if ( portal != null && !IsInGoal && Portal.EntryCounts )
		{
			IsInGoal = true;
			portal.PlanetEntered();
		}
	}
}
