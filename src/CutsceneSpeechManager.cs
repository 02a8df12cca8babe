/*
 * Plays a cutscene's dialogue lines in order, then leaves the scene. Automate waits one frame and
 * has each speaker's bubble say its line. It waits the line's InitialDelay plus DisplayTime before
 * moving on. After one more second it hides the black bar and loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CutsceneSpeechManager : MonoBehaviour {
	[SerializeField]
	private Dialouge[] dialouges;
	[SerializeField]
	private Dialouge additionalSwitchDialouge;

	private int ind;

	private void Start() {
		StartCoroutine(Automate());
	}

	IEnumerator Automate() {
		yield return null;
		while(ind < dialouges.Length) {
			var speaker = dialouges[ind].Speaker;
			var speech = dialouges[ind].speech;

			speaker.AttachedSpeechBubble.Say(dialouges[ind].speech, false);

			yield return new WaitForSeconds(speech.InitialDelay);
			yield return new WaitForSeconds(speech.DisplayTime);
			ind++;
		}

		yield return new WaitForSeconds(1f);

		FindObjectOfType<ForceBlackBarTransition>().HideBar();
		FindObjectOfType<GoToScene>().LoadScene();
	}

	[System.Serializable]
	private class Dialouge {
		public SpeechBubbleController Speaker;
		public BubbleText speech;
	}
}
