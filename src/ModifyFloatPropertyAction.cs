/// <summary>
/// A setter panel's change of one value of an element, written back through that panel.
/// </summary>
public class ModifyFloatPropertyAction : UndoAction
{
	// The panel's "modified ..." text key.
	public string baseContext;

	private readonly EditableElement element;
	private readonly AbstractSetterPanel panel;
	private readonly float value;
	private readonly float originalValue;

	public ModifyFloatPropertyAction(EditableElement element, AbstractSetterPanel panel, float value, float originalValue)
	{
		this.element = element;
		this.panel = panel;
		this.value = value;
		this.originalValue = originalValue;
	}

	public override void Restore()
	{
		panel.SetValueToElement(value, element);
	}

	public override void Undo()
	{
		panel.SetValueToElement(originalValue, element);
	}
}
