/*
 * Shows its bubble list once on the player's speech bubble after a "Player"-tagged collider has
 * stayed inside for timeNeededToActivate seconds. The timer restarts on every enter and exit, and
 * nothing counts while the game is not running.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeechTrigger : MonoBehaviour {
  [SerializeField]
  private float timeNeededToActivate;
  [SerializeField]
  private List<BubbleText> content = new List<BubbleText> ();
  private float timeInTrigger;
  private bool hasBeenShown;

  private void OnTriggerEnter2D (Collider2D other) {
    if (Game.instance.gameIsRunning && other.tag == "Player") {
      timeInTrigger = 0f;
    }
  }

  private void OnTriggerExit2D (Collider2D other) {
    if (Game.instance.gameIsRunning && other.tag == "Player") {
      timeInTrigger = 0f;
    }
  }

  private void OnTriggerStay2D (Collider2D other) {
    if (Game.instance.gameIsRunning && other.tag == "Player" && !hasBeenShown) {
      timeInTrigger += Time.deltaTime;
      // If the collider has no SpeechBubbleController, hasBeenShown stays false and the check
      // repeats on each stay callback.
      if (timeInTrigger > timeNeededToActivate) {
        SpeechBubbleController speechBubbleController = other.GetComponent<SpeechBubbleController> ();
        if (speechBubbleController != null) {
          // The content is queued without interrupting, so it plays after anything the bubble is
          // already saying.
          speechBubbleController.AttachedSpeechBubble.Say (content);
          hasBeenShown = true;
        }
      }
    }
  }
}
