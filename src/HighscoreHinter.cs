using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One leaderboard row: rank and name, the time, and a highlight for the signed-in player's row.
/// </summary>
public class HighscoreHinter : MonoBehaviour
{
	[SerializeField]
	private Text nameText;

	[SerializeField]
	private TimeText timeDisplay;

	[SerializeField]
	private Color localPlayerColor = new Color(1f, 0.8f, 0.2f, 1f);

	public Text NameText { get { return nameText; } }
	public TimeText TimeDisplay { get { return timeDisplay; } }

	public void MakeLocalPlayer ()
	{
		nameText.color = localPlayerColor;
	}
}
