using UnityEngine;

/// <summary>
/// Holds the level's textures until play starts; Game destroys it in startGame.
/// </summary>
public class TextureContainer : MonoBehaviour
{
}
