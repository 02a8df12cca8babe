/*
 * Creates a user level with the given name inside the world selected in the parent scroll view,
 * then dismisses that view. Both helpers are looked up in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUserLevelButton : MonoBehaviour {

    private UserLevelLoader userLevelLoader;
    private UserLevelScrollView userLevelScrollView;

    void Start() {
        userLevelLoader = FindObjectOfType<UserLevelLoader>();
        userLevelScrollView = GetComponentInParent<UserLevelScrollView>();
    }

    public void CreateUserLevel(string name) {
        userLevelLoader.CreateUserLevel(userLevelScrollView.SelectedUserWorld.name, name);
        userLevelScrollView.Dismiss();
    }
}
