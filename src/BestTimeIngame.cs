using System.Collections;
using UnityEngine;
using Syrolin;

/// <summary>
/// Shows the level's best time: for a few seconds when the level opens (if it has one), and
/// while the pause menu is open.
/// </summary>
public class BestTimeIngame : MonoBehaviour
{
	[SerializeField]
	private GameObject display;

	[SerializeField]
	private TimeText timeText;

	[SerializeField]
	private float showOnStartDuration = 3f;

	private Coroutine routine;

	private void Start()
	{
		HideTime();
		if ( showOnStartDuration > 0f && GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.FastestTimeAchieved > 0f )
		{
			routine = StartCoroutine(ShowForAWhile());
		}
	}

	private IEnumerator ShowForAWhile()
	{
		DisplayTime();
		yield return new WaitForSecondsRealtime(showOnStartDuration);
		HideTime();
		routine = null;
	}

	public void CancelRoutine()
	{
		if ( routine != null )
		{
			StopCoroutine(routine);
			routine = null;
		}
	}

	public void DisplayTime()
	{
		timeText.SetTime(GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.FastestTimeAchieved);
		display.SetActive(true);
	}

	public void HideTime()
	{
		display.SetActive(false);
	}
}
