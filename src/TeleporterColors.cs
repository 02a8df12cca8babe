/*
 * Asset holding the colour list that Teleporter indexes by channel minus one.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu (fileName = "TeleporterColors", menuName = "TeleporterColors", order = 5)]
public class TeleporterColors : ScriptableObject {
  public List<Color32> Colors;
}
