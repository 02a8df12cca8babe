using UnityEngine;

/// <summary>
/// Destroys itself on Awake every time; the level fields are not read.
/// </summary>
public class DestroyIfLevelIsntComplete : MonoBehaviour {
	[SerializeField]
	private LevelData level;
	[SerializeField]
	private LevelData switchLevel;

	private void Awake() {
		Destroy(gameObject);
	}
}
