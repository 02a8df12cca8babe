/*
 * Collects consecutive localization keys named key_extention_1, key_extention_2 and so on,
 * stopping at the first missing number. A gap therefore hides later keys. It returns the keys
 * rather than their texts, and the list is empty when _1 does not exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeechFinder {
  public static List<string> LookForSayings (string key, string extention) {
    int counter = 1;
    bool foundMatch = true;
    List<string> success = new List<string> ();

    while (foundMatch) {
      string nextKey = key + "_" + extention + "_" + counter;
      if (Loca.exists (nextKey)) {
        success.Add (nextKey);
        counter++;
      } else {
        foundMatch = false;
        return success;
      }
    }
    return success;
  }
}
