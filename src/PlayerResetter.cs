using UnityEngine;

/// <summary>
/// Puts a planet back at its start after a death and brings it back into play.
/// </summary>
public class PlayerResetter : MonoBehaviour
{
	private Vector3 startPosition;

	private bool startPositionSet;

	private Vector3 originalScale;

	public bool MainPlayer { get; set; }

	/// <summary>
	/// Where the planet stood at its Start, unless set before.
	/// </summary>
	public Vector3 StartPosition
	{
		get
		{
			return startPosition;
		}
		set
		{
			startPosition = value;
			startPositionSet = true;
		}
	}

	private void Awake()
	{
		originalScale = transform.localScale;
	}

	private void Start()
	{
		if ( !startPositionSet )
		{
			StartPosition = transform.position;
		}
	}

	public void Reposition()
	{
		transform.position = StartPosition;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if ( body != null )
		{
			body.velocity = Vector2.zero;
		}
	}

	/// <summary>
	/// Shows the planet again after an explosion. After a death the main player's appearance
	/// also starts the next attempt; the first attempt waits for the ready countdown.
	/// </summary>
	public void Respawn()
	{
		gameObject.SetActive(true);
		transform.localScale = originalScale;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if ( body != null )
		{
			body.velocity = Vector2.zero;
		}
		CircleCollider2D circleCollider = GetComponent<CircleCollider2D>();
		if ( circleCollider != null )
		{
			circleCollider.enabled = true;
		}
		FacialExpressions facialExpressions = GetComponent<FacialExpressions>();
		if ( facialExpressions != null && facialExpressions.Body != null )
		{
			facialExpressions.ShowBody(true);
		}
		Game game = Game.instance;
		if ( MainPlayer && game != null && game.Deaths > 0 && !game.gameIsRunning )
		{
			game.startGame();
		}
	}
}
