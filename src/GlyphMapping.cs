using System;
using UnityEngine;

/// <summary>
/// A controller glyph for one GlyphType, with a dark variant for light backgrounds.
/// </summary>
[Serializable]
public class GlyphMapping
{
	public GlyphType glyphType;
	public Sprite sprite;
	public Sprite darkSprite;
}
