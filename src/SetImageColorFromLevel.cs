/*
 * At start, tints the attached Image with the current world's interface color, or with its
 * interface background color when secondaryColor is set.
 */
using UnityEngine;
using Syrolin;
using UnityEngine.UI;

public class SetImageColorFromLevel : MonoBehaviour  {

	[SerializeField]
	bool secondaryColor;

	void Start() {

		Image image = GetComponent<Image>();
		WorldData data = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData;
		Color color = secondaryColor ? data.InterfaceBackgroundColor : data.InterfaceColor;
		image.color = color;
	}
}
