/*
 * Fills the attached InputField with GameInformation's DeviceName at start; SetName forwards a
 * given string to GameInformation.SetName.
 */
using UnityEngine;
using Syrolin;
using UnityEngine.UI;

public class PlayerNameInput : MonoBehaviour {

	InputField input;

	void Start() {
		input = GetComponent<InputField>();
		input.text = GameObjectSingleton<GameInformation>.Instance.DeviceName;
	}

	public void SetName(string value) {
		GameObjectSingleton<GameInformation>.Instance.SetName(value);
	}
}
