/*
 * Has the current character say one random "completed" line after a level. Start collects the
 * matching localization keys for the character type, and a coroutine then waits out the black bar
 * fade before speaking. It speaks only when keys exist and the shared after-game counter allows
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SpeechAfterGame : MonoBehaviour {
  [SerializeField]
  private SpeechBubble speechBubble;
  [SerializeField]
  private float displayTime = 1f;

  [SerializeField]
  private List<string> possibleCompletedSayings = new List<string> ();

  private string searchKey;

  private void Start () {
    searchKey = "speech/" + GameInformation.Instance.CurrentPlayer.characterType;
    possibleCompletedSayings = SpeechFinder.LookForSayings (searchKey, "completed");
    StartCoroutine (SaySomething ());
  }

  private IEnumerator SaySomething () {
    BlackBarController blackBarController = FindObjectOfType<BlackBarController> ();
    yield return new WaitForSeconds (blackBarController.FadeDuration);

    if (possibleCompletedSayings.Count == 0) {
      yield break;
    }

    // This check comes after the empty-list test, so CanSpeak is not read when there is nothing to
    // say; each read advances the counter.
    if (!SpeechCounterAfterGame.Instance.CanSpeak) {
      yield break;
    }

    string thingToSay = possibleCompletedSayings[Random.Range (0, possibleCompletedSayings.Count)];
    BubbleText newBubbleText = new BubbleText (thingToSay, displayTime);
    speechBubble.Say (newBubbleText);
  }
}
