/*
 * A world-select button that stores a world index and sets its bonus-world icon. When pressed, it
 * waits for the black bar fade and then loads that world's select screen through GameLoader with
 * the secretWorld flag. The UserWorld overload stores only the user world.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Syrolin;
using UnityEngine.SceneManagement;

public class WorldButton : MonoBehaviour {

	[SerializeField]
	bool secretWorld;

	[SerializeField]
    int world;

    [SerializeField]
    GameObject bonusWorldIcon;

	UserWorld userWorld;
	

	public void CreateButton(int _world, bool bonusWorld = false){
		world = _world;
	    bonusWorldIcon.SetActive(bonusWorld);
	}

	public void CreateButton(UserWorld _userWorld) {
		userWorld = _userWorld;
	}


	public void SetLevel(){
		StartCoroutine(DelayBeforeScene() );
	}

	IEnumerator DelayBeforeScene(){
		BlackBarController blackBar = FindObjectOfType<BlackBarController>();
		yield return new WaitForSeconds(blackBar.FadeDuration + blackBar.BlackWait);

		GameLoader.LoadWorldSelect(world, secretWorld);
	}
}
