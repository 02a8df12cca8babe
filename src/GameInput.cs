/*
 * Answers whether a player's trigger action is active. The script flag forces true, a stopped game
 * gives false unless that check is skipped, and otherwise the input manager's action states
 * decide.
 */
using UnityEngine;
using Syrolin;

public static class GameInput
{
	/// <summary>
	/// While set, every player's trigger reports active whatever the game state or input.
	/// </summary>
	public static bool triggerViaScript = false;

	public static bool triggerActivated(int player = 0, bool checkGameRunning = true)
	{
		if (triggerViaScript)
		{
			return true;
		}
		if (checkGameRunning && !Game.instance.gameIsRunning)
		{
			return false;
		}
		return checkInput(player);
	}

	private static bool checkInput(int player)
	{
		// With two players, each player only answers to its own action; player 0 answers to
		// either player's.
		if (GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerEnabled && GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerAvailable)
		{
			if ((player == 0 || player == 1) && InputManager.Action1Held)
			{
				return true;
			}
			if ((player == 0 || player == 2) && InputManager.Action2Held)
			{
				return true;
			}
		}
		else
		{
			// In single-player mode, the pressed-all action or either held action counts for any
			// player number.
			if (InputManager.AllActionPressed)
			{
				return true;
			}
			if (InputManager.Action1Held)
			{
				return true;
			}
			if (InputManager.Action2Held)
			{
				return true;
			}
		}
		return false;
	}
}
