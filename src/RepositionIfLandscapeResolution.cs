/*
 * Checks the screen's aspect ratio every frame and, whenever it crosses the threshold, moves the
 * leaderboard between its original parent and a landscape parent and hides or shows the dismiss
 * and show-board buttons. Start caches the original parent and position before any switch can
 * happen.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Used by leaderboards to reposition it when we change the device's orientation.
/// </summary>
public class RepositionIfLandscapeResolution : MonoBehaviour {
	
	/// <summary>
	/// A width-to-height ratio at or above this counts as landscape; for example, 1920x1080 gives
	/// about 1.78.
	/// </summary>
	const float requiredRatio = 1.5f; //3:2
	
	[SerializeField]
	GameObject dismissButton;

	[SerializeField]
	GameObject showBoardButton;

	[SerializeField]
	Transform landscapeParentTransform;

	[SerializeField]
	Transform leaderboardTransform;

	float aspectRatio;
	bool isLandScape;
	Transform originalParent;
	Vector3 originalPosition;

	#region PROPERTIES
	public bool IsLandScape
	{
		get
		{
			return isLandScape;
		}
	}
	#endregion

	#region UNITY
	void Start ()
	{
		originalParent = leaderboardTransform.parent;
		originalPosition = leaderboardTransform.localPosition;
	}
	#endregion

	#region PUBLIC

	public void SetLandscape(bool state)
	{
		isLandScape = state;

		dismissButton.SetActive(!state);

		if(showBoardButton != null)
			showBoardButton.SetActive(!state);

		leaderboardTransform.SetParent(state ? landscapeParentTransform : originalParent);

		leaderboardTransform.localPosition = state ? Vector3.zero : originalPosition;

		// SetParent keeps the world transform by default and can change the local scale, so the
		// scale is reset to one.
		leaderboardTransform.localScale = Vector3.one;
	}
	#endregion
	#region UPDATE
	void Update () {
		aspectRatio = (float)Screen.width / Screen.height;
		// SetLandscape runs only when the state mismatches, so it fires once per crossing rather
		// than every frame.
		if((aspectRatio >= requiredRatio) != isLandScape)
			SetLandscape(!isLandScape);
	}

	#endregion
}
