using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so Unity can store it inside serialized components or assets.
/// </summary>
[System.Serializable]
public class ControllerMapping
{
    public string controllerName;
    public List<GlyphMapping> glyphMappings; // List of mappings for this controller type
}
