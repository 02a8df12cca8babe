/*
 * Writes a time in seconds as mm:ss into one Text and as hundredths into another; e.g. 83.456
 * gives 01:23 and .45, and hours are dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeText : MonoBehaviour {

	[SerializeField]
	Text MinutesText;
	[SerializeField]
	Text MillisecondText;

	public void SetTime(float inputSeconds, bool displayMilliseconds = true){
		TimeSpan t = TimeSpan.FromSeconds( inputSeconds );
		MinutesText.text = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
		if(displayMilliseconds)
			MillisecondText.text = "." + string.Format("{0:00}", t.Milliseconds / 10);
		else
			MillisecondText.text = string.Empty;
	}
}
