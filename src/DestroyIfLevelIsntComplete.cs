using UnityEngine;

/// <summary>
/// Destroys itself on Awake while level isn't complete (any star counts as completion).
/// </summary>
public class DestroyIfLevelIsntComplete : MonoBehaviour {
	[SerializeField]
	private LevelData level;
	[SerializeField]
	private LevelData switchLevel;

	private void Awake() {
		if (level.HighestStarsAchieved <= 0) {
			Destroy(gameObject);
		}
	}
}
