using UnityEngine;

/// <summary>
/// Writes the text shared with the screenshot of a solved level; the results screen hands the last
/// one to the share plug-in when it opens the share button.
/// </summary>
public class GenerateVSShareText : MonoBehaviour
{
	[SerializeField]
	private string textWithTime = "I solved level {0}-{1} in {2:0.00} seconds!";

	[SerializeField]
	private string textWithoutTime = "I solved level {0}-{1}!";

	public static string ShareText { get; private set; }

	public void SetText(int world, int level, float time)
	{
		ShareText = string.Format(System.Globalization.CultureInfo.InvariantCulture, textWithTime, world, level, time);
	}

	public void SetText(int world, int level)
	{
		ShareText = string.Format(textWithoutTime, world, level);
	}
}
