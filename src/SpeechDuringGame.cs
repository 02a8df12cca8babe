/*
 * Makes the main player's bubble comment during play. It is removed at once inside the level
 * editor. Otherwise it loads "ingame" and "fail" localization keys for the character type and
 * waits for a Game. After that it reacts to every OnGameStarted. The first start may say an
 * in-game line, and later starts are counted so that a fail line is said after a random number of
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SpeechDuringGame : MonoBehaviour {
  [SerializeField]
  private int deathsNeededMinimum = 3;
  [SerializeField]
  private int deathsNeededMaximum = 5;
  [SerializeField]
  private float displayTime = 1f;

  [SerializeField]
  private List<string> possibleIngameSayings = new List<string> ();

  [SerializeField]
  private List<string> possibleFailSayings = new List<string> ();

  private string searchKey;
  private int deathsNeeded;
  /// <summary>
  /// Starts at -1 so the first OnGameStarted brings it to 0. The opening start is not counted
  /// toward the fail threshold.
  /// </summary>
  private int currentDeaths = -1;

  private bool hasSpawned;

  private SpeechBubble speechBubble;
  private Game game;

  private void Start () {
    LevelEditorManager levelEditorManager = FindObjectOfType<LevelEditorManager> ();
    if (levelEditorManager != null) {
      Debug.Log ("Disabled in game speech for edit mode");
      Destroy (gameObject);
      return;
    }

    // Integer Random.Range excludes the maximum, so the defaults 3 and 5 give 3 or 4.
    deathsNeeded = Random.Range (deathsNeededMinimum, deathsNeededMaximum);
    searchKey = "speech/" + GameInformation.Instance.CurrentPlayer.characterType;
    possibleIngameSayings = SpeechFinder.LookForSayings (searchKey, "ingame");
    possibleFailSayings = SpeechFinder.LookForSayings (searchKey, "fail");

    StartCoroutine (FindGame ());
  }

  /// <summary>
  /// Polls every 0.5s until a Game exists. Once the main player's bubble is found after that,
  /// SaySomething runs on each OnGameStarted.
  /// </summary>
  private IEnumerator FindGame () {
    WaitForSeconds wait = new WaitForSeconds (0.5f);
    while (game == null) {
      game = FindObjectOfType<Game> ();
      yield return wait;
    }

    // The game loop always yields at least one 0.5 s wait, even when Game is found at once. This
    // gives the main player's SpeechBubbleController time to create its bubble in Start.
    PlayerResetter playerresetter = FindObjectsOfType<PlayerResetter> ().Where (t => t.MainPlayer).FirstOrDefault ();
    speechBubble = playerresetter.GetComponent<SpeechBubbleController> ().AttachedSpeechBubble;
    game.OnGameStarted += SaySomething;
  }

  private void SaySomething () {
    currentDeaths++;
    // hasSpawned is set before the checks, so the in-game line is tried only on the first start,
    // even when a check returns early.
    if (!hasSpawned) {
      hasSpawned = true;

      if (possibleIngameSayings.Count == 0) {
        return;
      }

      // No in-game line is said when there is no next level.
      if (GameInformation.Instance.NextLevel == null) {
        return;
      }

      if (!SpeechCounterInGame.Instance.CanSpeak) {
        return;
      }

      string thingToSay = possibleIngameSayings[Random.Range (0, possibleIngameSayings.Count)];
      BubbleText newBubbleText = new BubbleText (thingToSay, displayTime);
      speechBubble.Say (newBubbleText);
    } else {
      // With deathsNeeded 3, the fail line comes on the third start after the first. The count
      // then resets and a new threshold is drawn.
      if (currentDeaths >= deathsNeeded) {

        if (possibleFailSayings.Count == 0) {
          return;
        }

        string thingToSay = possibleFailSayings[Random.Range (0, possibleFailSayings.Count)];
        BubbleText newBubbleText = new BubbleText (thingToSay, displayTime);
        speechBubble.Say (newBubbleText);
        deathsNeeded = Random.Range (deathsNeededMinimum, deathsNeededMaximum);
        currentDeaths = 0;
      }
    }
  }
}
