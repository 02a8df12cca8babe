using UnityEngine;

/// <summary>
/// On a locked world button: Activate shows the bonus world marker.
/// </summary>
public class BonusWorld : MonoBehaviour
{
	[SerializeField]
	private GameObject bonusWorldIcon;

	public void Activate ()
	{
		bonusWorldIcon.SetActive(true);
	}
}
