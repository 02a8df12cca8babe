using System;



/// <summary>
/// One page of the world picker. Unlocked and SubText are captured when the picker builds its list.
/// </summary>
[Serializable]
public class WorldSelectObject {
  public bool MainWorld; // Either a home world or a user world
  public WorldData worldData;
  public bool Unlocked;
  public string Name;
  public string SubText;
}
