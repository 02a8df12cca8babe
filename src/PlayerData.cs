using UnityEngine;

/// <summary>
/// A planet the player plays as: its sprites and face layout, colours, talking sound, and the
/// character type that picks its speech lines ("speech/" + characterType).
/// </summary>
[CreateAssetMenu (fileName = "Player", menuName = "PlayerData", order = 2)]
public class PlayerData : ScriptableObject
{
	public string characterType;

	public Sprite sprite;
	public Sprite InGamesprite;

	[Header("Face")]
	public Sprite DefaultLeftEye;
	public Sprite DefaultRightEye;
	public Sprite DefaultMouth;
	public float EyeSpacing;
	public float EyeHeight;
	public float MouthHeight;

	[Header("Colours and sound")]
	public Color ParticleColor = Color.white;
	public Color TimeDisplayBackgroundColor = Color.black;
	public VariableSound sound_Talking;
}
