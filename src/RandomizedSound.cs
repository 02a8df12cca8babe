using UnityEngine;

/// <summary>
/// One draw from a VariableSound: the clip with its pitch and volume.
/// </summary>
public class RandomizedSound
{
	public AudioClip clip { get; private set; }

	public float pitch { get; private set; }

	public float volume { get; private set; }

	public RandomizedSound(AudioClip clip, float pitch, float volume)
	{
		this.clip = clip;
		this.pitch = pitch;
		this.volume = volume;
	}
}
