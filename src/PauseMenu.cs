/*
 * Toggles a pause overlay. The animator's "open" flag shows or hides the menu. Opening pauses
 * time, shows the best time and selects a button after a short real-time delay, while closing
 * hides the time and resumes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	public void ToggleState()
	{
		// Any open sub-menu blocks toggling entirely.
		if (this.subMenus != null)
		{
			foreach (DebugMenu debugMenu in this.subMenus)
			{
				if (debugMenu.IsOpen)
				{
					return;
				}
			}
		}
		// If time is already frozen elsewhere, the menu will not open, but it can still close.
		if (!this.isOpen && Time.timeScale == 0f)
		{
			return;
		}
		if (!Game.instance.gameIsRunning)
		{
			return;
		}
		if (!Game.instance.Playing)
		{
			return;
		}
		this.isOpen = !this.isOpen;
		this.animator.SetBool("open", this.isOpen);
		if (this.isOpen)
		{
			base.StartCoroutine(this.SelectButton());
			this.bestTimeIngame.CancelRoutine();
			this.bestTimeIngame.DisplayTime();
			UnityEngine.Object.FindObjectOfType<TimeScaleController>().PauseGame();
		}
		else
		{
			this.bestTimeIngame.CancelRoutine();
			this.bestTimeIngame.HideTime();
			UnityEngine.Object.FindObjectOfType<TimeScaleController>().ResumeTime();
		}
	}

	private IEnumerator SelectButton()
	{
		// Realtime wait, so the delay still elapses when game time is scaled to zero.
		yield return new WaitForSecondsRealtime(0.1f);
		this.buttonToSelect.Select();
		yield break;
	}

	[SerializeField]
	private DebugMenu[] subMenus;

	[SerializeField]
	private Button buttonToSelect;

	[SerializeField]
	private BestTimeIngame bestTimeIngame;

	private Animator animator;

	private bool isOpen;
}
