/*
 * Removes its GameObject on Awake depending on two-player mode. Normally it does so unless
 * two-player is both available and enabled. With reverse set, it does so only when both are true.
 */
using UnityEngine;

public class DestroyIfNotMultiplayer : MonoBehaviour {
	[SerializeField]
	private bool reverse;
	
	private void Awake() {
		if(reverse) {
			if (Syrolin.GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerAvailable && Syrolin.GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerEnabled) {
				Destroy(gameObject);
			}
		}
		else {
			if (!Syrolin.GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerAvailable || !Syrolin.GameObjectSingleton<TwoPlayerManager>.Instance.TwoPlayerEnabled) {
				Destroy(gameObject);
			}
		}
	}
}
