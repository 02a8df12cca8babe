/*
 * Passes one PlayerData to the player's particle, face and sound components, each only if it is
 * present on this object. A forcedPlayerData, set in the inspector or through the property, is
 * loaded at Start and replaces whatever data a later LoadPlayer call passes in.
 */
using UnityEngine;

public class PlayerLoader : MonoBehaviour {
    [SerializeField]
    private PlayerData forcedPlayerData;
    public PlayerData ForcedPlayerData {
        get {
            return forcedPlayerData;
        }
        set {
            forcedPlayerData = value;
        }
    }

    public void Start() {
        if (forcedPlayerData != null) {
            LoadPlayer(forcedPlayerData);
        }
    }

    public void LoadPlayer(PlayerData playerData) {
        if (forcedPlayerData != null) {
            playerData = forcedPlayerData;
        }
        ExplosionController explosionController = GetComponent<ExplosionController>();
        if (explosionController != null) {
            explosionController.createParticles(playerData);
        }
        FacialExpressions facialExpressions = GetComponent<FacialExpressions>();
        if (facialExpressions != null) {
            facialExpressions.PlaceFace(playerData);
        }
        PlanetSoundController planetSoundController = GetComponent<PlanetSoundController>();
        if (planetSoundController != null) {
            planetSoundController.SetSounds(playerData);
        }
    }
}
