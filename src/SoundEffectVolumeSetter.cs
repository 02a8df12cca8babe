/*
 * Copies the global effects volume onto the attached AudioSource at start and on each UpdateVolume
 * call.
 */
using UnityEngine;

public class SoundEffectVolumeSetter : MonoBehaviour {
  private void Start () {
    GetComponent<AudioSource> ().volume = GameInformation.Instance.GlobalVolumeEffects;
  }

  public void UpdateVolume () {
    GetComponent<AudioSource> ().volume = GameInformation.Instance.GlobalVolumeEffects;
  }
}
