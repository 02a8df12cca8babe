/*
 * Once the watched level has any stars, shows the secret world popup only if a save key prefixed
 * by Modifier is absent, then sets that key.
 */
using UnityEngine;
using Syrolin;

public class SecretLevelPopup : MonoBehaviour {
  [SerializeField]
  private LevelData level;
  [SerializeField]
  private LevelData switchLevel;
  private void Start() {
    CheckIfLevelIsComplete(level);
  }
  private void CheckIfLevelIsComplete(LevelData _level) {
    if (_level.HighestStarsAchieved > 0) {
      string key = TwoPlayerManager.Instance.Modifier + "SecretLevelPopupSeen";
      if (!GameSaver.HasKey(key)) {
        GameInformation.Instance.PopupSecretWorld();
      }
      GameSaver.SaveBool(key, true);
    }
  }
}
