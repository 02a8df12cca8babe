/*
 * Opens a quit confirmation when the quit input is pressed, and calls Application.Quit if the
 * prompt is confirmed.
 */
using UnityEngine;
using Syrolin;

public class QuitApplication : MonoBehaviour {

	[SerializeField]
	DebugMenu[] subMenus;

	bool readyToQuit = true;

	[SerializeField]
	string promptMainText = "are_you_sure";
	[SerializeField]
	string promptSubText = "something_will_happen";


	/// <summary>
	/// While any sub menu or the warning prompt is open, readyToQuit is cleared, and the first
	/// frame after they close only re-arms it, so a quit press on that frame is ignored.
	/// </summary>
	void Update () {
		if (subMenus != null) {
			foreach (DebugMenu subMenu in subMenus) {
				if (subMenu.IsOpen) {
					readyToQuit = false;
					return;
				}
			}
		}
		if (GameObjectSingleton<WarningPrompt>.Instance.PromptIsVisible) {
			readyToQuit = false;
			return;
		}
		
		if ( readyToQuit ) {
			if ( InputManager.QuitPressed ) 
				ShowPrompt();
		} else
			readyToQuit = true;
	}


	public virtual void ShowPrompt() {
		if (readyToQuit) {
				GameObjectSingleton<WarningPrompt>.Instance.SetText(promptMainText, promptSubText, true);
				System.Action act = () => QuitApp();
				GameObjectSingleton<WarningPrompt>.Instance.ShowPrompt(act);
		}
	}


	void QuitApp(){
		Application.Quit();
	}
}
