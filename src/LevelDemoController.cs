using System.Collections;
using UnityEngine;
using Syrolin;

/// <summary>
/// Shows how a level works before the player gets it: the action is pressed by script for the
/// first of demoTimings' seconds, released for the next, and so on. While the demo runs, ReadyGUI
/// waits; at its end every element goes back to its start.
/// </summary>
public class LevelDemoController : GameObjectSingleton<LevelDemoController>
{
	// Each level scene has its own demo.
	protected override bool dontDestroyOnLoad { get { return false; } }

	[SerializeField]
	private float[] demoTimings = new float[0];

	public bool demoIsRunning { get; private set; }

	/// <summary>
	/// The one in the scene; a scene without one gets one that runs no demo.
	/// </summary>
	public static LevelDemoController instance
	{
		get
		{
			return Instance;
		}
	}

	private void Start()
	{
		if ( demoTimings.Length > 0 )
		{
			StartCoroutine(Demo());
		}
	}

	private IEnumerator Demo()
	{
		demoIsRunning = true;
		for ( int i = 0; i < demoTimings.Length; i++ )
		{
			GameInput.triggerViaScript = i % 2 == 0;
			yield return new WaitForSeconds(demoTimings[i]);
		}
		GameInput.triggerViaScript = false;
		foreach ( AbstractInteractableLevelElement element in FindObjectsOfType<AbstractInteractableLevelElement>() )
		{
			element.StopDemo();
		}
		demoIsRunning = false;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if ( demoIsRunning )
		{
			GameInput.triggerViaScript = false;
		}
	}
}
