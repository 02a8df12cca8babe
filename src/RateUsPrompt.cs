using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;


public class RateUsPrompt : MonoBehaviour {

	[SerializeField]
	LevelData levelThatNeedsToBeFinished;

	[SerializeField]
	LevelData lastLevel;

	DateTime Today;

	#region UNITY

		void Start()
		{
			Today = DateTime.Now;
			// NeverAgain sets DisableRatePrompt, which stops every later prompt.
			if (!PlayerPrefs.HasKey ("DisableRatePrompt")) 
			{
				//if it is the first time to pass a level , then Get prefers of pass level variable
				if (!PlayerPrefs.HasKey ("FirstPromptShown")) 
				{
					// The first prompt waits until this level has at least one star.
					if (levelThatNeedsToBeFinished.HighestStarsAchieved >= 1)
					{
						PlayerPrefs.SetInt("FirstPromptShown", 1);
						PlayerPrefs.SetInt( "LastPromptDate",  Today.DayOfYear );
						StartCoroutine(DelayedRatingPopup());
					}
				}
				else //other wise if the user have played and finished a second level then look for the last date into prefrs
				{
					if (lastLevel.HighestStarsAchieved >= 1 && PlayerPrefs.HasKey("LastPromptDate"))
					{
						var LastPromptDateprefs = PlayerPrefs.GetInt("LastPromptDate"); 
						
						// Day of year wraps at New Year, so day 364 against day 2 gives 362 and
						// still passes; a gap of exactly a year gives 0 and does not.
						int DateDiff = Mathf.Abs(LastPromptDateprefs - Today.DayOfYear);
						//check if the date of last level is three day older then consider it, then open rating window
						if (DateDiff >= 3) {
							// Saving today's day first means the next prompt needs another gap of
							// at least 3 days.
							PlayerPrefs.SetInt ("LastPromptDate", Today.DayOfYear);
							StartCoroutine (DelayedRatingPopup ());	
						}
					}
				}
			}
		}
	
	#endregion
	
	#region PRIVATE

		IEnumerator DelayedRatingPopup()
		{
			// Half a second lets the scene finish loading before the window opens.
			yield return new WaitForSeconds(0.5f);
			ShowRateUs();
		}
	#endregion

	#region PUBLIC

		public void ShowRateUs()
		{
			TalroDor.VSRATE.RateUsManager.ShowRateUsWindows();
		}

		public void NeverAgain()
		{
			PlayerPrefs.SetInt("DisableRatePrompt", 1);
		}

	#endregion
}
