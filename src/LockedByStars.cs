using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a locked button: shows how many stars unlock it.
/// </summary>
public class LockedByStars : MonoBehaviour
{
	[SerializeField]
	private Text starsText;

	public void SetLockedStars (int stars)
	{
		starsText.gameObject.SetActive(true);
		starsText.text = stars.ToString();
	}
}
