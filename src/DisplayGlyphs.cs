/*
 * Shows controller prompts, an icon plus a localized label per action, for the controller in use.
 * Start subscribes to Rewired's connect and disconnect events and runs ControllerChanged once.
 * That method finds the mapping entry for the chosen controller name, and ShowGlyph rebuilds the
 * container's children from it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Syrolin;
using Rewired;

public class DisplayGlyphs : MonoBehaviour {
	[SerializeField]
	private bool useWorldInterfaceColor;

	[SerializeField]
	private List<GlyphType> glyphs;
	[SerializeField]
	private List<GlyphType> twoPlayerglyphs;
	[SerializeField]
	private Image imagePrefab;
	[SerializeField]
	private Text textPrefab;
	[SerializeField]
	private Transform container;
	[SerializeField]
	private List<ControllerMapping> controllerMappings;

	void Start () {
		ReInput.ControllerConnectedEvent += ControllerChanged;
		ReInput.ControllerDisconnectedEvent += ControllerChanged;
		// Initial pass with no event. The args are never read, so null is fine.
		ControllerChanged(null);
	}

	void OnDestroy () {
		ReInput.ControllerConnectedEvent -= ControllerChanged;
		ReInput.ControllerDisconnectedEvent -= ControllerChanged;
	}

	/// <summary>
	/// Shows the mappings of the controller in use: the keyboard until a player owns a joystick.
	/// </summary>
	void ControllerChanged (ControllerStatusChangedEventArgs args) {
		string inUse = null;
		foreach (Player p in ReInput.players.Players) {
			foreach (Controller c in p.controllers.Controllers) {
				// The first controller seen is taken whatever its type, and any later joystick
				// replaces it, so the last joystick across all players wins.
				if (inUse == null || c.type == ControllerType.Joystick) {
					inUse = c.name;
				}
			}
		}
		// Find returns null when there is no controller (inUse stays null) or the name has no
		// entry, and the current glyphs are then left as they are.
		ControllerMapping mapping = controllerMappings.Find(m => m.controllerName == inUse);
		if (mapping != null) {
			ShowGlyph(mapping.glyphMappings);
		}
	}

	void Update () {
		
	}

	public void Clear() {
		foreach (Transform child in container) {
			Destroy(child.gameObject);
		}
	}

	public void ShowGlyph(List<GlyphMapping> mappings) {
		Clear();

		TwoPlayerManager twoPlayerManager = GameObjectSingleton<TwoPlayerManager>.Instance;

		List<GlyphType> currentGlyphDisplay;
		// The two-player list is used only when it is non-empty and two-player is available,
		// enabled and set to use two-player glyphs.
		if (twoPlayerglyphs.Count > 0 && twoPlayerManager.TwoPlayerAvailable && twoPlayerManager.TwoPlayerEnabled && twoPlayerManager.UseTwoPlayerGlyphs) {
			currentGlyphDisplay = twoPlayerglyphs;
		}
		else {
			currentGlyphDisplay = glyphs;
		}

		// Output follows the order of the chosen glyph list. A type with several matching mappings
		// adds one entry per match, and an unmatched type adds none.
		foreach (var g in currentGlyphDisplay) {
			foreach (var m in mappings) {
				if (m.glyphType == g) {
					AddGlyph(m);
				}
			}
		}
	}

	private void AddGlyph(GlyphMapping mapping) {
		var img = Instantiate<Image>(imagePrefab);
		img.transform.SetParent(container);
		img.transform.localScale = Vector3.one;

        bool useDarkSprite = false;

        if(useWorldInterfaceColor)
        {
            if(GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.UseDarkControllerGlyphs)
            {
                useDarkSprite = true;
            }
        }

        img.sprite = useDarkSprite ? mapping.darkSprite : mapping.sprite;
        img.preserveAspect = true;

		var tx = Instantiate<Text>(textPrefab);
		tx.transform.SetParent(container);
		tx.transform.localScale = Vector3.one;
		// The label key is the glyph type's enum name.
		tx.text = Loca.Get(mapping.glyphType.ToString());
		if (useWorldInterfaceColor) {
			tx.color = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData.ControllerTextColor;
		}
	}
}
