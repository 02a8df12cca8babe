/*
 * Shows a prompt until the player triggers, then counts 3, 2, 1 and Go! on a text mesh before
 * starting the game.
 */
using System.Collections;

using UnityEngine;



public class ReadyGUI : MonoBehaviour {
  public TextMesh text;
  private bool saidReady;

  private void Start() {
  }

  private void Update() {
    bool noDemoRunning = !LevelDemoController.instance.demoIsRunning;
    // While a demo runs, the text says Watch closely! and the trigger is ignored; saidReady makes
    // the countdown start at most once.
    if (!saidReady && noDemoRunning && GameInput.triggerActivated(0,false)) {
      StartCoroutine(countDown());
      saidReady = true;
    } else if (!saidReady && noDemoRunning) {
      text.text = "Ready?";
    } else if (!saidReady) {
      text.text = "Watch closely!";
    }
  }

  private IEnumerator countDown() {
    text.transform.localScale = Vector3.one;
    text.gameObject.SetActive(true);
    GoTweenConfig bounceText = new GoTweenConfig().scale(Vector3.one * 1.2f).setEaseType(GoEaseType.ElasticInOut);
    int countDown = 3;
    while (countDown > 0) {
      // Resetting to .8 before each digit lets the tween bounce back up to 1.2 every second.
      text.transform.localScale = Vector3.one * .8f;
      text.text = countDown.ToString();
      Go.to(text.transform, 1f, bounceText);
      yield return new WaitForSeconds(1f);
      countDown--;
    }
    text.text = "Go!";
    Go.to(text.transform, .5f, new GoTweenConfig().scale(Vector3.zero).setEaseType(GoEaseType.ElasticInOut));
    yield return new WaitForSeconds(.5f);
    text.gameObject.SetActive(false);
    Game.instance.startGame();
  }
}   
