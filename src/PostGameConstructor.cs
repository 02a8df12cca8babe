/*
 * Drives the post-game results screen from GameInformation's CurrentLevelData, and shows nothing
 * when that is null. In full world mode it shows only the level title and the running additive
 * time. Otherwise it shows the regular container: title, recent and best times, the three star
 * time targets, and an animated star count with sound. In regular mode it also marks the next
 * level unlocked and saves it when the finished level has at least one star and the next level
 * needs no stars.
 */
using UnityEngine;
using System.Collections;
using Syrolin;
using System;
using UnityEngine.UI;

public class PostGameConstructor : MonoBehaviour {

	[SerializeField]
	GameObject RegularDisplayContainer;
	[SerializeField]
	GameObject FullWorldModeDisplayContainer;
	[SerializeField]
	TimeText currentAdditiveTimeText;

	[SerializeField]
	LevelData lastLevel;

	[SerializeField]
	float starInitialDelay;
	[SerializeField]
	float starBetweenDelay;

	[SerializeField]
	Animator[] recentStars, recentSecretStars, bestStars;
	[SerializeField]
	Text[] timesNeeded;
	[SerializeField]
	Animator[] timesNeededAnimators;

	[SerializeField]
	Text worldNameText;
	[SerializeField]
	TimeText recentTimeText, bestTimeText;

	[SerializeField]
	GameObject newHighscoreObject;

	[SerializeField]
	AudioSource audioSource;
	[SerializeField]
	AudioClip starSound, secretStarSound;

	void Start(){
		TalroDor.SharingSystem.VSSHARE.DOOpenScreenshotButton(GenerateVSShareText.ShareText);

		lastLevel = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData;

		if(lastLevel != null){

			if (GameObjectSingleton<FullWorldModeManager>.Instance.FullWorldMode) {
				RegularDisplayContainer.SetActive(false);
				FullWorldModeDisplayContainer.SetActive(true);
				StartCoroutine (DisplayFullWorldInformation());
			} else {
				RegularDisplayContainer.SetActive(true);
				FullWorldModeDisplayContainer.SetActive(false);
				StartCoroutine(DisplayInformation());

				// Secret levels use their own star animators and sound; the chosen clip is the one
				// UnlockStars replays for every star.
				Animator[] currentStarArray =  GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.SecretLevel ? recentSecretStars : recentStars; 
				audioSource.clip = GameObjectSingleton<GameInformation>.Instance.CurrentLevelData.SecretLevel ? secretStarSound : starSound;
				StartCoroutine( UnlockStars(currentStarArray, lastLevel.RecentStarsAchieved) );

				if(lastLevel.HighestStarsAchieved >= 1){
					LevelData nextLevelData = GameObjectSingleton<GameInformation>.Instance.NextLevel;
					if(nextLevelData != null)
						if(nextLevelData.starsNeededToUnlock <= 0){
							GameObjectSingleton<GameInformation>.Instance.NextLevel.Unlocked = true;
							GameObjectSingleton<GameInformation>.Instance.NextLevel.SaveData();
						}
				}

			}
		}
	}

	IEnumerator UnlockStars(Animator[] stars, int amount){

		yield return new WaitForSeconds(starInitialDelay);

		// Star n triggers index n-1 in both the star and time-target animators, so amount must not
		// exceed either array length; e.g. amount 2 unlocks indices 0 and 1, with starBetweenDelay
		// after each.
		for(int starToUnlock = 1; starToUnlock <= amount; starToUnlock ++){
			stars[starToUnlock - 1].SetTrigger("unlock");
			timesNeededAnimators[starToUnlock - 1].SetTrigger("unlock");
			audioSource.Play();
			yield return new WaitForSeconds(starBetweenDelay);
		}
	}

	IEnumerator DisplayInformation(){

		while(lastLevel == null) yield return new WaitForFixedUpdate();

		worldNameText.text = "Level " + lastLevel.World + " - " + lastLevel.Level + " cleared!";
		recentTimeText.SetTime(lastLevel.RecentTimeAchieved, true);
		timesNeeded[0].text = FormatTime( lastLevel.FirstStarTimeNeeded );
		timesNeeded[1].text = FormatTime( lastLevel.SecondStarTimeNeeded );
		timesNeeded[2].text = FormatTime( lastLevel.ThirdStarTimeNeeded );

		// The flag is read and then cleared, so a later visit shows the banner only if the flag is
		// set again.
		bool hasNewHighScore = GameObjectSingleton<GameInformation>.Instance.NewHighscoreAchieved;
		newHighscoreObject.SetActive( hasNewHighScore );
		GameObjectSingleton<GameInformation>.Instance.NewHighscoreAchieved = false;
		// The best time is shown only when this run is not a new highscore and its time differs
		// from the fastest; otherwise the best-time text is hidden.
		if(!hasNewHighScore && lastLevel.FastestTimeAchieved != lastLevel.RecentTimeAchieved)
			bestTimeText.SetTime(lastLevel.FastestTimeAchieved, true);
		else
			bestTimeText.gameObject.SetActive(false);
	}

	IEnumerator DisplayFullWorldInformation() {
		
		while (lastLevel == null) yield return new WaitForFixedUpdate();

		worldNameText.text = "Level " + lastLevel.World + " - " + lastLevel.Level + " cleared!";
		currentAdditiveTimeText.SetTime (GameObjectSingleton<FullWorldModeManager>.Instance.CurrentAdditiveTime, true);
	}

	/// <summary>
	/// Formats minutes and seconds only, dropping hours and fractions; e.g. 75.6 seconds gives
	/// 01:15.
	/// </summary>
	string FormatTime(float InputSeconds){
		TimeSpan t = TimeSpan.FromSeconds( InputSeconds );
		return string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
	}
}
