using UnityEngine;

/// <summary>
/// A level element driven by the player's action, or by its own timings when Automated. While
/// active, Progress runs from 0 to 1 along Curve at speed per second; released, it runs back
/// snapbackMultiplicator times as fast. elementUpdates runs on every fixed step, and a game reset
/// puts the element back to its start.
/// </summary>
public abstract class AbstractInteractableLevelElement : AbstractSaveablePiece
{
	public SaveablePiece piece;

	public float speed = 1f;

	public float snapbackMultiplicator = 1f;

	// Automation: after initialOffsetTime, pressed for pressedWaitTime, then released for
	// notPressedWaitTime, over and over.
	public float pressedWaitTime = 1f;

	public float notPressedWaitTime = 1f;

	public float initialOffsetTime;

	public AnimationCurve Curve;

	public bool Automated;

	public int PressureButtonChannel;

	// 0 answers any player's action; 1 or 2 only that player's in two-player mode.
	[SerializeField]
	private int playerNumber;

	// Acts once per press instead of repeating while held.
	[SerializeField]
	private bool oneShot;

	[SerializeField]
	private bool rigidbodyBased;

	// The part that moves or turns; the element itself when empty.
	[SerializeField]
	private Transform movingTransform;

	// The end pose that the additional eulers turn; without one they are only stored.
	[SerializeField]
	private Transform endRotationTransform;

	private float additionalEulers;

	private float linearProgress;

	private float automationTime;

	private Game game;

	public int PlayerNumber
	{
		get
		{
			return playerNumber;
		}
	}

	public bool OneShot
	{
		get
		{
			return oneShot;
		}
	}

	public bool RigidbodyBased
	{
		get
		{
			return rigidbodyBased;
		}
	}

	public bool Activated { get; private set; }

	/// <summary>
	/// The linear progress mapped through Curve (linear without a curve).
	/// </summary>
	public float Progress
	{
		get
		{
			if ( Curve != null && Curve.length > 0 )
			{
				return Curve.Evaluate(linearProgress);
			}
			return linearProgress;
		}
	}

	/// <summary>
	/// The z angle of the end pose relative to its parent, from -180 to 180.
	/// </summary>
	public float AbstractAdditionalEulers
	{
		get
		{
			if ( endRotationTransform == null )
			{
				return additionalEulers;
			}
			float z = endRotationTransform.localEulerAngles.z;
			return z > 180f ? z - 360f : z;
		}
		set
		{
			additionalEulers = value;
			if ( endRotationTransform != null )
			{
				endRotationTransform.localEulerAngles = new Vector3(0f, 0f, value);
			}
		}
	}

	public Transform trans()
	{
		return movingTransform != null ? movingTransform : transform;
	}

	/// <summary>
	/// Restarts the automation schedule from its offset, with the current timings.
	/// </summary>
	public virtual void Recalculate()
	{
		automationTime = 0f;
	}

	protected abstract void elementUpdates();

	protected virtual void GameReset()
	{
		ResetState();
	}

	protected virtual void ResetElement()
	{
		ResetState();
	}

	/// <summary>
	/// Ends a demonstration run (level editor) by putting the element back to its start.
	/// </summary>
	public void StopDemo()
	{
		ResetElement();
	}

	/// <summary>
	/// Colours the element's bars: interactable unless the element runs on its own.
	/// </summary>
	public void UpdateAuto()
	{
		foreach ( Bar bar in GetComponentsInChildren<Bar>() )
		{
			bar.SetInteractableColor(!Automated);
		}
	}

	private void ResetState()
	{
		linearProgress = 0f;
		automationTime = 0f;
		Activated = false;
	}

	private void FixedUpdate()
	{
		// The Game scene may load after the level's pieces were built.
		if ( game == null )
		{
			game = Game.instance;
			if ( game == null )
			{
				return;
			}
			game.OnGameReset += GameReset;
		}
		if ( Automated )
		{
			// The schedule runs with the game (or a scripted demo), so every attempt starts alike.
			bool running = game.gameIsRunning || GameInput.triggerViaScript;
			if ( running )
			{
				automationTime += Time.fixedDeltaTime;
			}
			Activated = running && AutomationPressed();
		}
		else
		{
			Activated = GameInput.triggerActivated(playerNumber);
		}
		if ( Activated )
		{
			linearProgress += Time.fixedDeltaTime * speed;
		}
		else
		{
			linearProgress -= Time.fixedDeltaTime * speed * snapbackMultiplicator;
		}
		linearProgress = Mathf.Clamp01(linearProgress);
		elementUpdates();
	}

	private bool AutomationPressed()
	{
		float t = automationTime - initialOffsetTime;
		if ( t < 0f )
		{
			return false;
		}
		float cycle = pressedWaitTime + notPressedWaitTime;
		if ( cycle <= 0f )
		{
			return true;
		}
		return t % cycle < pressedWaitTime;
	}

	private void OnDestroy()
	{
		if ( game != null )
		{
			game.OnGameReset -= GameReset;
		}
	}

	public override SaveablePiece GetXmlPiece()
	{
		SaveablePiece p = base.GetXmlPiece();
		p.Speed = speed;
		p.Snapback = snapbackMultiplicator;
		p.PressedTime = pressedWaitTime;
		p.ReleasedTime = notPressedWaitTime;
		p.TimeOffset = initialOffsetTime;
		p.Automated = Automated;
		p.ButtonChannel = PressureButtonChannel;
		p.AdditionalEulers = AbstractAdditionalEulers;
		if ( Curve != null )
		{
			p.Curve = Curve.keys;
		}
		EditableElement editable = GetComponent<EditableElement>();
		if ( editable != null )
		{
			p.Distance = editable.Distance;
			p.Size = editable.Size;
		}
		piece = p;
		return p;
	}

	public override void ApplyXmlPiece(SaveablePiece piece)
	{
		base.ApplyXmlPiece(piece);
		this.piece = piece;
		speed = piece.Speed;
		snapbackMultiplicator = piece.Snapback;
		pressedWaitTime = piece.PressedTime;
		notPressedWaitTime = piece.ReleasedTime;
		initialOffsetTime = piece.TimeOffset;
		Automated = piece.Automated;
		PressureButtonChannel = piece.ButtonChannel;
		AbstractAdditionalEulers = piece.AdditionalEulers;
		if ( piece.Curve != null && piece.Curve.Length > 0 )
		{
			Curve = new AnimationCurve(piece.Curve);
		}
		// 0 is what EditableElement reads for a distance or size it cannot change.
		EditableElement editable = GetComponent<EditableElement>();
		if ( editable != null )
		{
			if ( editable.DistanceChangeable && piece.Distance != 0f )
			{
				editable.Distance = piece.Distance;
			}
			if ( editable.CanResize && piece.Size != 0f )
			{
				editable.Size = piece.Size;
			}
		}
		UpdateAuto();
	}
}
