/*
 * Per-type singleton gate that lets speech through only every few requests. The first read of
 * CanSpeak draws a count.
 */
using UnityEngine;
using Syrolin;

public class SpeechCounter<T> : GameObjectSingleton<T> where T : MonoBehaviour {
  protected virtual int levelsNeededMinimum {
    get;
  }

  protected virtual int levelsNeededMaximum {
    get;
  }

  private int levels;

  private bool initialized;

  public bool CanSpeak {
    get {
      if (!initialized) {
        Randomize ();
        initialized = true;
      }

      // A read returns true once levels drops below zero, then draws again. A draw of 1 gives
      // false on the first read and true on the second. Each read counts, even when nothing is
      // said.
      levels--;
      if (levels <= -1) {
        Randomize ();
        return true;
      } else {
        return false;
      }
    }
  }

  private void Randomize () {
    // Integer Random.Range excludes its upper bound, so the +1 makes the maximum reachable.
    levels = Random.Range (levelsNeededMinimum, levelsNeededMaximum + 1);
  }
}
