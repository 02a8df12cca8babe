using UnityEngine;
using Syrolin;
using Rewired;

/// <summary>
/// The two-player setting. Two players play only when the mode is enabled and a second player's
/// joystick is connected; progress is saved apart for the two-player mode (Modifier).
/// </summary>
public class TwoPlayerManager : GameObjectSingleton<TwoPlayerManager>
{
	[SerializeField]
	private bool twoPlayerEnabled = false;

	[SerializeField]
	private bool useTwoPlayerGlyphs = true;

	/// <summary>
	/// Put in front of save keys: "" for one player, "TwoPlayer" while two-player is enabled.
	/// </summary>
	public string Modifier
	{
		get
		{
			return TwoPlayerEnabled ? "TwoPlayer" : string.Empty;
		}
	}

	public bool TwoPlayerEnabled
	{
		get
		{
			return twoPlayerEnabled;
		}
	}

	public bool UseTwoPlayerGlyphs
	{
		get
		{
			return useTwoPlayerGlyphs;
		}
	}

	/// <summary>
	/// The Rewired player that InputStateManager uses as player two owns a joystick.
	/// </summary>
	public bool TwoPlayerAvailable
	{
		get
		{
			int player2Id = GameObjectSingleton<InputStateManager>.Instance.player2Id;
			return ReInput.players.GetPlayer(player2Id).controllers.joystickCount > 0;
		}
	}
}
