/*
 * Shows Game.instance.time each frame as minutes and seconds; hours are dropped, so 3725 seconds
 * reads 02:05.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TimeGUI : MonoBehaviour {
  private Game game;
  private Text text;
  private void Start() {
    game = Game.instance;
    text = GetComponent<Text>();
  }
  private void Update() {
    TimeSpan t = TimeSpan.FromSeconds(game.time);
    text.text = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
  }
}
