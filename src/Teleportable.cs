/*
 * Gives an object what Teleporter needs to move it. At start it spawns a separate teleport effect
 * object with its sprite hidden and tints that sprite. The tint comes from the PlayerLoader's
 * forced data if present, otherwise from the current player. Teleporter shows the effect through
 * Visible while the object travels and checks CanTeleport before sending it.
 */
using UnityEngine;

public class Teleportable : MonoBehaviour {
  [SerializeField]
  private GameObject teleportingprefab;
  private GameObject teleportingObject;
  private SpriteRenderer teleportingRenderer;
  private NeedsToGetToGoal needsToGetToGoal;

  public GameObject TeleportingObject {
    get {
      return teleportingObject;
    }
  }

  private void Start () {
    needsToGetToGoal = GetComponent<NeedsToGetToGoal> ();
    teleportingObject = Instantiate (teleportingprefab);
    teleportingRenderer = teleportingObject.GetComponentInChildren<SpriteRenderer> ();
    teleportingRenderer.enabled = false;
    PlayerLoader playerLoader = GetComponent<PlayerLoader> ();
    if (playerLoader != null && playerLoader.ForcedPlayerData != null) {
      teleportingRenderer.color = playerLoader.ForcedPlayerData.ParticleColor;
    } else {
      teleportingRenderer.color = GameInformation.Instance.CurrentPlayer.ParticleColor;
    }
  }

  public bool Visible {
    get {
      return teleportingRenderer.enabled;
    }

    set {
      teleportingRenderer.enabled = value;
    }
  }

  /// <summary>
  /// Objects without NeedsToGetToGoal can always teleport. Objects that have it can teleport only
  /// while they are not in their goal.
  /// </summary>
  public bool CanTeleport {
    get {
      if (needsToGetToGoal == null) {
        return true;
      }

      return !needsToGetToGoal.IsInGoal;
    }
  }
}
