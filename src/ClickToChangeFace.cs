/*
 * Plays a sound and briefly swaps the face to a "clicked" look, then restores it. ClickOnFace
 * starts clickRoutine, which swaps the eye and mouth sprites and flips the eyes upside down. After
 * clickTime seconds it restores the sprites cached in Start and clears the coroutine handle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClickToChangeFace : MonoBehaviour {
	[SerializeField]
	private Sprite clickedEye;
	[SerializeField]
	private Sprite clickedMouth;
	private Sprite originalEye;
	private Sprite originalMouth;
	[SerializeField]
	private Image leftEye;
	[SerializeField]
	private Image rightEye;
	[SerializeField]
	private Image mouth;

	[SerializeField]
	private VariableSound sound;

	[SerializeField]
	private float clickTime = 0.5f;
	/// <summary>
	/// Non-null while the effect runs; ClickOnFace ignores clicks until clickRoutine sets it back
	/// to null at its end.
	/// </summary>
	private Coroutine routine;

	void Start () {
		// Only the left eye is cached, and both eyes are restored from it, so both should start
		// with the same sprite.
		originalEye = leftEye.sprite;
		originalMouth = mouth.sprite;
	}

	public void ClickOnFace() {
		if( routine == null ) {
			routine = StartCoroutine(clickRoutine());
		}
	}

	IEnumerator clickRoutine() {
		Syrolin.GameObjectSingleton<SoundSpawner>.Instance.PlaySound(sound, Syrolin.GameObjectSingleton<GameInformation>.Instance.GlobalVolumeEffects);
		leftEye.sprite = clickedEye;
		rightEye.sprite = clickedEye;
		mouth.sprite = clickedMouth;
		leftEye.transform.localEulerAngles = new Vector3(0, 0, 180);
		rightEye.transform.localEulerAngles = new Vector3(0, 0, 180);

		// Resizes each Image to its new sprite's pixel size, since clicked and original sprites
		// may differ in size.
		leftEye.SetNativeSize();
		rightEye.SetNativeSize();
		mouth.SetNativeSize();
		yield return new WaitForSeconds(clickTime);

		leftEye.sprite = originalEye;
		rightEye.sprite = originalEye;
		mouth.sprite = originalMouth;
		leftEye.transform.localEulerAngles = Vector3.zero;
		rightEye.transform.localEulerAngles = Vector3.zero;

		leftEye.SetNativeSize();
		rightEye.SetNativeSize();
		mouth.SetNativeSize();

		routine = null;
	}
}
