/*
 * An interactable level element whose elementUpdates override is empty.
 */
using UnityEngine;

public class DummyElement : AbstractInteractableLevelElement {
	protected override void elementUpdates() { }
}
