/*
 * Applies a configured 2D gravity when the game starts, and restores the gravity seen at Start
 * once the level is solved, through Game's events.
 */
using UnityEngine;

public class GravitySetter : MonoBehaviour
{
	[SerializeField]
	private Vector2 gravityToSetOnStart = Vector2.zero;

	private Vector3 initialGravity;

	private void Start()
	{
		Game game = Game.instance;
		initialGravity = Physics2D.gravity;
		game.OnSolvedLevel += OnSolvedLevel;
		game.OnGameStarted += OnGameStarted;
	}

	private void OnGameStarted()
	{
		Physics2D.gravity = gravityToSetOnStart;
	}

	private void OnSolvedLevel()
	{
		Physics2D.gravity = initialGravity;
	}
}
