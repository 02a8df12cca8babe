/*
 * Declares one method that switches an object's colour between interactable and non-interactable.
 */
using UnityEngine;

public interface IColorableMaterial {

	void SetInteractableColor(bool state);
}
