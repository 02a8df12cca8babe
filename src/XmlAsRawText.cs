/*
 * Fills, shows and hides a single InputField that is assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class XmlAsRawText : MonoBehaviour
{
	[SerializeField]
	private InputField inputField;

	public void SetText(string text)
	{
		inputField.text = text;
	}

	public void Open()
	{
		inputField.gameObject.SetActive(true);
	}

	public void Close()
	{
		inputField.gameObject.SetActive(false);
	}
}
