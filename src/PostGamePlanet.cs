/*
 * Shows a planet face on the post-game screen: after delay seconds it sets the animator's visible
 * flag, and HidePlayer clears that flag and hides the screenshot icon. When isRescuedWorld is set,
 * the face is the next world's planet rather than the current player.
 */
using UnityEngine;
using System.Collections;
using Syrolin;

public class PostGamePlanet : MonoBehaviour {

	[SerializeField]
	float delay;
	[SerializeField]
	VariableSound showSound, hideSound;
	[SerializeField]
	Animator animator;

	[SerializeField]
	bool isRescuedWorld;

	void Start(){
		StartCoroutine(ShowPlayer());
		if(isRescuedWorld) {
			int currentWorldID = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.World;
			// E.g. finishing world 3 uses WorldDataFromIndex(4).
			int nextWorldID = currentWorldID + 1;
			PlayerData nextWorldPlanet = GameObjectSingleton<GameInformation>.Instance.WorldDataFromIndex(nextWorldID).PlayerPlanet;
			animator.GetComponentInChildren<FaceConstructor>().PlaceFace(nextWorldPlanet);
		} else {
			animator.GetComponentInChildren<FaceConstructor>().PlaceFace(GameObjectSingleton<GameInformation>.Instance.CurrentPlayer);
		}
	}

	IEnumerator ShowPlayer(){
		yield return new WaitForSeconds(delay);
		animator.SetBool("visible", true);
	}

	public void HidePlayer(){
		TalroDor.SharingSystem.VSSHARE.DOHideScreenshotIcon();
		animator.SetBool("visible", false);
	}
}
