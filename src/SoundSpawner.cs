/*
 * Plays one-shot VariableSound effects from a growing pool of AudioSources in the current scene.
 * Each call takes a source that is not playing, or creates a new one. It applies a freshly
 * randomized clip, volume and pitch, plays at the given position and returns the source.
 */
using UnityEngine;
using System.Collections.Generic;
using Syrolin;

public class SoundSpawner : GameObjectSingleton<SoundSpawner>
{
    /// <summary>
    /// The spawner belongs to its scene rather than persisting across loads.
    /// </summary>
    protected override bool dontDestroyOnLoad { get { return false; } }

    /// <summary>
    /// Pooled sources are reused but never removed, so the pool grows to the largest number of
    /// sounds playing at once.
    /// </summary>
    private readonly List<AudioSource> audioSources = new List<AudioSource>();

    [SerializeField] float defaultVolumeOverride = 1;

    public AudioSource PlaySound(VariableSound clip)
    {
        return PlaySound(clip, Vector3.zero, defaultVolumeOverride);
    }

    public AudioSource PlaySound(VariableSound clip, Vector3 pos)
    {
        return PlaySound(clip, pos, defaultVolumeOverride);
    }

    public AudioSource PlaySound(VariableSound clip, float volumeOverride)
    {
        return PlaySound(clip, Vector3.zero, volumeOverride);
    }

    public AudioSource PlaySound(VariableSound clip, Vector3 pos, float volumeOverride)
    {
        AudioSource availableSource = getFreeAudioSource();

        RandomizedSound sound = clip.GetNewSound();

        availableSource.clip = sound.clip;
        // Example: a randomized volume of 0.9 with an override of 0.5 gives 0.45.
        availableSource.volume = sound.volume * volumeOverride;
        availableSource.pitch = sound.pitch;

        PlayAtPosition(availableSource, pos);

        return availableSource;
    }

    void PlayAtPosition(AudioSource source, Vector3 pos)
    {
        source.Play();
        source.transform.position = pos;
    }

    AudioSource getFreeAudioSource()
    {
        foreach (AudioSource source in audioSources)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }

        return spawnAudioSource();
    }

    AudioSource spawnAudioSource()
    {
        GameObject newObject = new GameObject("Spawned Audio Source");
        AudioSource newSource = newObject.AddComponent<AudioSource>();
        // Keeps the new source from playing anything on its own before it is configured.
        newSource.playOnAwake = false;

        audioSources.Add(newSource);

        return newSource;
    }
}
