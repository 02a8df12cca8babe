using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The goal. Once every planet listed here is in the goal, the level is finished through Game.
/// </summary>
public class Portal : MonoBehaviour
{
	public List<NeedsToGetToGoal> totalPlanets = new List<NeedsToGetToGoal>();

	/// <summary>
	/// An entry counts only while the game is running.
	/// </summary>
	public static bool EntryCounts
	{
		get { return Game.instance != null && Game.instance.gameIsRunning && Game.instance.Playing; }
	}

	/// <summary>
	/// Called by a planet that entered the goal. Only a running game can be finished, and
	/// stopping its time makes this happen once.
	/// </summary>
	public void PlanetEntered()
	{
		Game game = Game.instance;
		if ( !EntryCounts || totalPlanets.Count == 0 )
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
