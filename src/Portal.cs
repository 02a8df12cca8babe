using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The goal. Once every planet listed here is in the goal, the level is finished through Game.
/// </summary>
public class Portal : MonoBehaviour
{
	public List<NeedsToGetToGoal> totalPlanets = new List<NeedsToGetToGoal>();

	/// <summary>
	/// Called by a planet that entered the goal. Only a running game can be finished, and
	/// stopping its time makes this happen once.
	/// </summary>
	public void PlanetEntered()
	{
		Game game = Game.instance;
		if ( game == null || !game.gameIsRunning || !game.Playing || totalPlanets.Count == 0 )
		{
			return;
		}
		foreach ( NeedsToGetToGoal planet in totalPlanets )
		{
			if ( planet != null && !planet.IsInGoal )
			{
				return;
			}
		}
		game.StopTime();
		game.AllPlayersAtFinish();
		game.solvedLevel();
	}
}
