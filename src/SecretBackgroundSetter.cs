/*
 * At start, shows the secret background if the current world is a secret world and the normal one
 * otherwise, hiding the other.
 */
using UnityEngine;
using Syrolin;

public class SecretBackgroundSetter : MonoBehaviour {
  [SerializeField]
  private GameObject normalBackground;
  [SerializeField]
  private GameObject secretBackground;
  private void Start() {
    if (GameInformation.Instance.CurrentWorldData.SecretWorld) {
      normalBackground.SetActive(false);
      secretBackground.SetActive(true);
    } else {
      normalBackground.SetActive(true);
      secretBackground.SetActive(false);
    }
  }
}
