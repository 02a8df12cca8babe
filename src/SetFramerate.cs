using UnityEngine;

/// <summary>
/// Applied in Awake so the rate is in place before other objects start.
/// </summary>
public class SetFramerate : MonoBehaviour {

	[SerializeField]
	private int frameRate = 60;
	
	// Use this for initialization
	void Awake () {
		Application.targetFrameRate = frameRate;
	}
}
