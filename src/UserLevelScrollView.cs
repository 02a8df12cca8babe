using UnityEngine;
using UnityEngine.UI;
using Syrolin;

/// <summary>
/// Lists the user worlds as buttons; a pressed one becomes the selected world (the first one until
/// then), which the new level goes into.
/// </summary>
public class UserLevelScrollView : MonoBehaviour
{
	[SerializeField]
	private Transform content;

	[SerializeField]
	private GameObject worldButtonPrefab;

	public UserWorld SelectedUserWorld { get; private set; }

	void Start()
	{
		GenerateWorldScrollView();
	}

	public void GenerateWorldScrollView()
	{
		foreach ( Transform child in content )
		{
			Destroy(child.gameObject);
		}

		var userWorlds = GameObjectSingleton<UserLevelLoader>.Instance.UserWorlds;
		if ( !userWorlds.Contains(SelectedUserWorld) )
		{
			SelectedUserWorld = userWorlds.Count > 0 ? userWorlds[0] : null;
		}

		foreach ( UserWorld userWorld in userWorlds )
		{
			GameObject button = Instantiate(worldButtonPrefab, content.position, Quaternion.identity, content);
			button.GetComponentInChildren<Text>().text = userWorld.name;
			UserWorld world = userWorld;
			button.GetComponent<Button>().onClick.AddListener(() => SelectedUserWorld = world);
		}
	}

	public void Dismiss()
	{
		gameObject.SetActive(false);
	}
}
