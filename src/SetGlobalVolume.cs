/*
 * Backs the music and effects volume sliders. Awake loads saved values, or defaults, into
 * GameInformation and the sliders. Slider changes update GameInformation immediately, and
 * FinishedSelecting writes both values to GameSaver. Until then, changes exist only in memory.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGlobalVolume : MonoBehaviour
{
    [SerializeField] Slider musicSlider;
    [SerializeField] Slider effectsSlider;

    GameInformation gameInformation;

    /// <summary>
    /// Used when no saved key exists: music then starts at 0.8 and effects at 1.0.
    /// </summary>
    const float defaultMusicVolume = 0.8f;
    const float defaultEffectsVolume = 1.0f;

    private void Awake()
    {
        gameInformation = GameInformation.Instance;

        if (GameSaver.HasKey("MusicVolume"))
        {
            gameInformation.GlobalVolumeMusic = GameSaver.LoadFloat("MusicVolume");
        }
        else
        {
            gameInformation.GlobalVolumeMusic = defaultMusicVolume;
        }

        if (GameSaver.HasKey("EffectsVolume"))
        {
            gameInformation.GlobalVolumeEffects = GameSaver.LoadFloat("EffectsVolume");
        }
        else
        {
            gameInformation.GlobalVolumeEffects = defaultEffectsVolume;
        }

        musicSlider.value = gameInformation.GlobalVolumeMusic;
        effectsSlider.value = gameInformation.GlobalVolumeEffects;
    }

    public void SetMusicVolume(float volume)
    {
        gameInformation.GlobalVolumeMusic = volume;
    }

    public void SetEffectsVolume(float volume)
    {
        gameInformation.GlobalVolumeEffects = volume;
    }

    public void FinishedSelecting()
    {
        GameSaver.SaveFloat("MusicVolume", gameInformation.GlobalVolumeMusic);
        GameSaver.SaveFloat("EffectsVolume", gameInformation.GlobalVolumeEffects);
    }

}
