/*
 * Stores which world and level a level-select button stands for, and when pressed waits out the
 * black bar timing, then tells GameInformation the chosen level (secret or regular) and loads it
 * through GameLoader. CreateButton must run before SetLevel, because the coroutine reads only
 * these stored fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Syrolin;

public class LevelButton : MonoBehaviour {

	int world;
	int level;
	bool secretLevel;

	[SerializeField]
	bool generateChildText = true;

	public void CreateButton(int _world, int _level, bool _secret = false){

		world = _world;
		level = _level;
		secretLevel = _secret;
		if(generateChildText)
			GetComponentInChildren<Text>().text = level.ToString();
	}


	public void SetLevel(){
		StartCoroutine(DelayBeforeScene() );
	}

	IEnumerator DelayBeforeScene(){
		BlackBarController blackBar = FindObjectOfType<BlackBarController>();
		// The delay is FadeDuration plus BlackWait, e.g. 0.5 + 0.25 gives 0.75 seconds.
		yield return new WaitForSeconds(blackBar.FadeDuration + blackBar.BlackWait);

		if(secretLevel)
			GameObjectSingleton<GameInformation>.Instance.SetSecretLevel(world, level);
		else
			GameObjectSingleton<GameInformation>.Instance.SetLevel(world, level);

		GameLoader.LoadLevel(world, level, secretLevel);
	}
}
