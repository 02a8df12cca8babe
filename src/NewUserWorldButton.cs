/*
 * Creates a user world with the given name, then rebuilds the parent scroll view's world list. The
 * loader and the view are looked up in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUserWorldButton : MonoBehaviour {
	
	private UserLevelLoader userLevelLoader;
	private UserLevelScrollView userLevelScrollView;
	
	void Start() {
		userLevelLoader = FindObjectOfType<UserLevelLoader>();
		userLevelScrollView = GetComponentInParent<UserLevelScrollView>();
	}
	
	public void CreateUserWorld(string name) {
		userLevelLoader.CreateUserWorld(name);
		userLevelScrollView.GenerateWorldScrollView();
	}
}
