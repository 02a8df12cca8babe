/*
 * Spawns one speech bubble per object at start and makes it follow this transform, since
 * SpeechBubble copies its target's position every Update. It gives the bubble a talking voice,
 * preferring the PlayerLoader's forced player data and falling back to the current world's player
 * planet.
 */
using UnityEngine;

public class SpeechBubbleController : MonoBehaviour {
  [SerializeField]
  private SpeechBubble speechBubbleToSpawn;
  private SpeechBubble attachedSpeechBubble;
  public SpeechBubble AttachedSpeechBubble {
    get {
      return attachedSpeechBubble;
    }
  }

  private void Start () {
    attachedSpeechBubble = Instantiate (speechBubbleToSpawn, Vector3.zero, Quaternion.identity);
    attachedSpeechBubble.FollowTarget = transform;

    PlayerLoader playerLoader = GetComponent<PlayerLoader> ();
    if (playerLoader != null && playerLoader.ForcedPlayerData != null) {
      attachedSpeechBubble.TalkingSound = playerLoader.ForcedPlayerData.sound_Talking;
    } else {
      attachedSpeechBubble.TalkingSound = GameInformation.Instance.CurrentWorldData.PlayerPlanet.sound_Talking;
    }
  }
}
