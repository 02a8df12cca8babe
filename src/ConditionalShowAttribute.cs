/// <summary>
/// Another name for ConditionalHideAttribute (same source field and flag).
/// </summary>
public class ConditionalShowAttribute : ConditionalHideAttribute
{
	public ConditionalShowAttribute (string conditionalSourceField, bool hideInInspector) : base(conditionalSourceField, hideInInspector)
	{
	}
}
