using UnityEngine;
using Syrolin;

/// <summary>
/// The planet's sounds: bumps get louder with the impact, and reaching the goal plays the
/// character's voice.
/// </summary>
public class PlanetSoundController : MonoBehaviour
{
	[SerializeField]
	private VariableSound bumpSound;

	[SerializeField]
	private VariableSound finishSound;

	// The impact speed that plays a bump at full volume.
	[SerializeField]
	private float fullVolumeStrength = 8f;

	// The shortest time between two bumps, so one landing does not rattle.
	[SerializeField]
	private float bumpInterval = 0.1f;

	private VariableSound voice;

	private float lastBumpTime = -1f;

	public void SetSounds(PlayerData playerData)
	{
		voice = playerData.sound_Talking;
	}

	public void Bump(float strength)
	{
		if ( bumpSound == null || Time.time - lastBumpTime < bumpInterval )
		{
			return;
		}
		lastBumpTime = Time.time;
		float volume = Mathf.Clamp01(strength / fullVolumeStrength) * GameObjectSingleton<GameInformation>.Instance.GlobalVolumeEffects;
		GameObjectSingleton<SoundSpawner>.Instance.PlaySound(bumpSound, transform.position, volume);
	}

	public void FinishLevel()
	{
		VariableSound sound = voice != null ? voice : finishSound;
		if ( sound != null )
		{
			GameObjectSingleton<SoundSpawner>.Instance.PlaySound(sound, transform.position, GameObjectSingleton<GameInformation>.Instance.GlobalVolumeEffects);
		}
	}
}
