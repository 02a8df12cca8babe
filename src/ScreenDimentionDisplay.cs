using System;
using UnityEngine;

/// <summary>
/// The box showing what the gameplay camera would see. LevelEditorCameraManager scales it by
/// gameplay size / editor size, so below scale 1 the editor is zoomed out past the gameplay view
/// and the box is visible; a hidden box is never visible.
/// </summary>
public class ScreenDimentionDisplay : MonoBehaviour
{
	public bool Visible { get; private set; }

	public event Action<bool> OnVisibilityChanged;

	void Update()
	{
		SetVisible(transform.localScale.x < 1f);
	}

	void OnDisable()
	{
		SetVisible(false);
	}

	private void SetVisible(bool visible)
	{
		if ( visible != Visible )
		{
			Visible = visible;
			if ( OnVisibilityChanged != null )
			{
				OnVisibilityChanged(visible);
			}
		}
	}
}
