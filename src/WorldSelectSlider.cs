/*
 * A horizontal world picker that snaps a ScrollRect to one entry per world. A coroutine waits for
 * world data, builds entries for main worlds and then user worlds, makes one evenly spaced snap
 * point per entry, collects the child buttons and jumps to the current world. Dragging, arrow keys
 * and the scroll wheel all end in SetButtonState, which selects the entry, switches the game to it
 * if it is a main world, shows its text and eases the scroll position to its snap point.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Syrolin;

public class WorldSelectSlider : MonoBehaviour {
  private ScrollRect scrollRect;
  /// <summary>
  /// Normalized horizontal positions, one per entry, in the same order as worldSelectObjects.
  /// </summary>
  private List<float> snapPoints;
  /// <summary>
  /// Index of the selected entry; for a main world it is also the world number minus one.
  /// </summary>
  private int closestPoint;
  private float releasePoint;
  private float TargetPoint;
  private WorldData currentWorld;
  private WorldSelectObject currentWorldObject;
  [SerializeField]
  private GameObject fullWorldModeButton;
  [SerializeField]
  private Text selectedWorldText;
  [SerializeField]
  private Text starsRequiredText;
  [SerializeField]
  private AnimationCurve curve;
  [SerializeField]
  private float lerpTime;
  [SerializeField]
  private Button[] worldButtons;
  [SerializeField]
  private RotateObject[] worldRotators;
  [SerializeField]
  private List<WorldSelectObject> worldSelectObjects = new List<WorldSelectObject>();
  private void Start() {
    scrollRect = GetComponent<ScrollRect>();
    StartCoroutine(FindWorldDatas());
  }
  private string GetStarsText(int stars, int totalStars) {
    return string.Format(Loca.Get("stars_achieved"), stars, totalStars);
  }
  private string GetStarsRequiredText(int stars) {
    return string.Format(Loca.Get("stars_required"), stars);
  }
  private void SetButtonState(int index, bool state) {
    // Buttons without a RotateObject child leave a null slot, hence the check.
    if (worldRotators[index] != null) {
      worldRotators[index].Activated = state;
    }
    if (state) {
      worldButtons[index].Select();
      currentWorldObject = worldSelectObjects[index];
      if (currentWorldObject.MainWorld) {
        // Every call with true passes closestPoint, so the world number is the selected index plus
        // one.
        GameInformation.Instance.SetWorld(closestPoint + 1);
        currentWorld = GameInformation.Instance.CurrentWorldData;
      }
      DisplayWorldInformation();
      TargetPoint = snapPoints[closestPoint];
      StartCoroutine(LerpToPoint());
    }
  }
  private string GenerateSubTextForMainWorld(WorldData worldData) {
    string subText;
    if (!worldData.Unlocked) {
      if (worldData.LevelNeededToUnlock != null) {
        // A locked world with a level requirement reads as World-Level, for example 2-5.
        string levelName = worldData.LevelNeededToUnlock.World + "-" + worldData.LevelNeededToUnlock.Level;
        subText = string.Format(Loca.Get("world_unlock_requirement"), levelName);
      } else {
        subText = GetStarsRequiredText(worldData.StarsNeededToUnlock);
      }
    } else {
      subText = GetStarsText(worldData.TotalCurrentWorldStars, worldData.TotalMaximumWorldStars);
    }
    return subText;
  }
  private void AddWorldSelectObject(bool mainWorld, string worldName, string subText, bool unlocked) {
    WorldSelectObject worldSelectObject = new WorldSelectObject();
    worldSelectObject.MainWorld = mainWorld;
    // Main world names are localization keys; user world names are shown as they are.
    worldSelectObject.Name = mainWorld ? Loca.Get(worldName) : worldName;
    worldSelectObject.SubText = subText;
    worldSelectObject.Unlocked = unlocked;
    worldSelectObjects.Add(worldSelectObject);
  }
  private IEnumerator FindWorldDatas() {
    List<WorldData> worldDatas = GameInformation.Instance.WorldDatas;
    while (worldDatas == null) {
      yield return new WaitForFixedUpdate();
      worldDatas = GameInformation.Instance.WorldDatas;
    }
    // One snap point per entry: the main worlds, plus the user worlds when they are enabled and a
    // loader exists.
    int snapPointsToGenerate = GameInformation.Instance.WorldDatas.Count;
    foreach (WorldData worldData in worldDatas) {
      AddWorldSelectObject(true, worldData.WorldName, GenerateSubTextForMainWorld(worldData), worldData.Unlocked);
    }
    if (GameInformation.Instance.UserLevelsInMenuEnabled) {
      UserLevelLoader userLevelLoader = GameObject.FindObjectOfType<UserLevelLoader>();
      if (userLevelLoader != null) {
        snapPointsToGenerate += userLevelLoader.UserWorlds.Count;
        foreach (UserWorld dynamicWorld in userLevelLoader.UserWorlds) {
          AddWorldSelectObject(false, dynamicWorld.name, "User world", true);
        }
      }
    }
    generateSnapPoints(snapPointsToGenerate);
    currentWorld = GameInformation.Instance.CurrentWorldData;
    // The serialized button and rotator arrays are replaced by the children found here, so their
    // order follows the hierarchy.
    worldButtons = GetComponentsInChildren<Button>();
    worldRotators = new RotateObject[worldButtons.Length];
    for (int i = 0; i < worldButtons.Length; i++) {
      if (worldButtons[i] != null) {
        worldRotators[i] = worldButtons[i].GetComponentInChildren<RotateObject>();
      }
    }
    if (currentWorld != null) {
      // World numbers start at 1, so world 3 selects index 2.
      closestPoint = currentWorld.World - 1;
      ForceSetPoint(closestPoint);
    }
  }
  /// <summary>
  /// Evenly spaced normalized positions: a count of 5 gives 0, .25, .5, .75 and 1. A count of 0
  /// gives an empty list, and a count of 1 the single point 0.
  /// </summary>
  private void generateSnapPoints(int count) {
    snapPoints = new List<float>();
    for (int i = 0; i < count; i++) {
      snapPoints.Add(count > 1 ? i * (1f / (count - 1)) : 0f);
    }
  }
  public void StartDrag() {
    // Stops any easing or pending delayed snap so that it cannot fight the new input.
    StopAllCoroutines();
    HideWorldInformation();
    for (int i = 0; i < worldRotators.Length; i++) {
      SetButtonState(i, false);
    }
  }
  public void StopDrag() {
    releasePoint = scrollRect.horizontalNormalizedPosition;
    // 1 is the widest gap possible in the 0 to 1 range, and ties keep the lower index; with 5
    // points, a release at .6 picks index 2 (.5).
    float closestDistance = 1;
    for (int i = 0; i < snapPoints.Count; i++) {
      float dif = Mathf.Abs(releasePoint - snapPoints[i]);
      if (dif < closestDistance) {
        closestPoint = i;
        closestDistance = dif;
      }
    }
    SetButtonState(closestPoint, true);
  }
  private void DisplayWorldInformation() {
    fullWorldModeButton.SetActive(false);
    selectedWorldText.text = currentWorldObject.Name;
    if (currentWorldObject.Unlocked && currentWorldObject.MainWorld) {
      // Only unlocked main worlds are saved as the selection and can show the full world mode
      // button.
      GameSaver.SaveInt("SelectedWorld", currentWorld.World);
      if (currentWorld.AllLevelsUnlocked) {
        fullWorldModeButton.SetActive(true);
      }
    }
    starsRequiredText.text = currentWorldObject.SubText;
  }
  private void HideWorldInformation() {
    selectedWorldText.text = string.Empty;
    starsRequiredText.text = string.Empty;
    fullWorldModeButton.SetActive(false);
  }
  private void ForceSetPoint(int index) {
    // Start equals target here, so the easing leaves the scroll at that point, which makes it an
    // instant jump.
    releasePoint = snapPoints[index];
    SetButtonState(closestPoint, true);
    DisplayWorldInformation();
  }
  private IEnumerator LerpToPoint(float delay = 0) {
    if (delay != 0f) {
      yield return new WaitForSeconds(delay);
    }
    // A non-zero delay waits and then snaps through StopDrag; the default of 0 starts easing at
    // once.
    if (delay != 0f) {
      StopDrag();
    }
    float progress = 0f;
    while (progress < 1.0f) {
      scrollRect.horizontalNormalizedPosition = Mathf.Lerp(releasePoint, TargetPoint, curve.Evaluate(progress));
      // Progress advances by frame time over lerpTime while waiting on physics steps, so the ease
      // lasts roughly lerpTime seconds.
      progress += Time.deltaTime / lerpTime;
      yield return new WaitForFixedUpdate();
    }
    // Applies the curve's value at 1, so the final position is reached even when progress jumps
    // past 1.
    scrollRect.horizontalNormalizedPosition = Mathf.Lerp(releasePoint, TargetPoint, curve.Evaluate(1f));
  }
  private void Update() {
    if (InputManager.RightPressed) {
      StartDrag();
      releasePoint = scrollRect.horizontalNormalizedPosition;
      // Moves one entry right, clamped to the last entry; releasePoint is read first so the ease
      // starts from the current scroll.
      closestPoint = Mathf.Clamp(closestPoint + 1, 0, snapPoints.Count - 1);
      SetButtonState(closestPoint, true);
    }
    if (InputManager.LeftPressed) {
      StartDrag();
      releasePoint = scrollRect.horizontalNormalizedPosition;
      closestPoint = Mathf.Clamp(closestPoint - 1, 0, snapPoints.Count - 1);
      SetButtonState(closestPoint, true);
    }
    // Each scroll frame restarts the drag and cancels the previous delayed snap, so snapping
    // happens .3 seconds after scrolling stops; scrolling is ignored until a world is loaded.
    if (currentWorld != null && Input.GetAxis("Mouse ScrollWheel") != 0) {
      StartDrag();
      StartCoroutine(DelayedStopDrag());
    }
  }
  private IEnumerator DelayedStopDrag() {
    yield return new WaitForSeconds(.3f);
    StopDrag();
  }
}
