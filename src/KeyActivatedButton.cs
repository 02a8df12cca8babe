/*
 * Lets input press the attached Button. Each enabled flag maps one InputManager action to the
 * button's onClick, and nothing fires while the WarningPrompt is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Syrolin;

public class KeyActivatedButton : MonoBehaviour {

    [SerializeField] bool MenuActivates;
    [SerializeField] bool EscapeActivates;
    [SerializeField] bool RActivates;

    void Update()
    {
        if (!GameObjectSingleton<WarningPrompt>.Instance.PromptIsVisible)
        {
            // The three checks are independent, so two matching actions in one frame invoke
            // onClick twice.
            if (MenuActivates && InputManager.MenuPressed && !GameObjectSingleton<WarningPrompt>.Instance.PromptIsVisible)
            {
                GetComponent<Button>().onClick.Invoke();
            }

            if (EscapeActivates && InputManager.CancelPressed && !GameObjectSingleton<WarningPrompt>.Instance.PromptIsVisible)
            {
                GetComponent<Button>().onClick.Invoke();
            }

            if (RActivates && InputManager.ExplodePressed && !GameObjectSingleton<WarningPrompt>.Instance.PromptIsVisible)
            {
                GetComponent<Button>().onClick.Invoke();
            }
        }
    }
}
