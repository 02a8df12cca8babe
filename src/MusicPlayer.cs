/*
 * Persistent background music player that crossfades between two looping AudioSources. ChangeSong
 * starts the new clip on the source whose turn it is, fading it in while the other fades out.
 * Update scales both fade levels by the global music volume every frame. The lazily created
 * instance survives scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class MusicPlayer : MonoBehaviour
{

    [SerializeField] AudioClip currentSong;
    float fadeTime = 0.5f;
    /// <summary>
    /// Selects which of the two sources receives the next song; it flips after each queued song.
    /// </summary>
    bool isFirst = true;
    private AudioSource audioSource;

    Coroutine QueueingCoroutine;

    AudioSource[] sources;
    /// <summary>
    /// Fade levels are held in reference objects, so the fade coroutines and Update share the same
    /// value.
    /// </summary>
    VolumeWrapper[] volumes;

    private class VolumeWrapper
    {
        public float volume;
    }

    static MusicPlayer instance;

    public static MusicPlayer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MusicPlayer>();

                if (instance == null)
                {
                    // Builds the player with two looping child sources, which ChangeSong later
                    // collects through GetComponentsInChildren.
                    GameObject musicPlayer = new GameObject("Music Player");
                    instance = musicPlayer.AddComponent<MusicPlayer>();

                    GameObject source1 = new GameObject("Audio Source 1");
                    source1.transform.parent = musicPlayer.transform;
                    AudioSource audioSource1 = source1.AddComponent<AudioSource>();
                    audioSource1.loop = true;

                    GameObject source2 = new GameObject("Audio Source 2");
                    source2.transform.parent = musicPlayer.transform;
                    AudioSource audioSource2 = source2.AddComponent<AudioSource>();
                    audioSource2.loop = true;

                    DontDestroyOnLoad(instance);
                    Debug.Log("Singleton created!");
                }
            }

            return instance;
        }
    }

    void Awake()
    {
        volumes = new VolumeWrapper[2];
        volumes[0] = new VolumeWrapper();
        volumes[1] = new VolumeWrapper();
    }

    void Update()
    {
        // Stays null until the first ChangeSong, so no volume is applied before then.
        if(sources != null)
        {
            float overallOutput = GameInformation.Instance.GlobalVolumeMusic;

            // Example: a fade level of 0.5 with a global music volume of 0.8 gives an AudioSource
            // volume of 0.4.
            sources[0].volume = volumes[0].volume * overallOutput;
            sources[1].volume = volumes[1].volume * overallOutput;
        }
    }

    public void ChangeSong(AudioClip clip)
    {
        // Requesting the clip already assigned does nothing, so the same song keeps playing across
        // scenes.
        if (currentSong != clip)
        {
            sources = GetComponentsInChildren<AudioSource>();
            currentSong = clip;
            PlayCurrentSong();
        }
    }

    void PlayCurrentSong()
    {
        if (QueueingCoroutine != null)
        {
            // Only the waiting coroutine is stopped; fades that have already started keep running.
            StopCoroutine(QueueingCoroutine);
        }

        QueueingCoroutine = StartCoroutine(QueueUpSound());
    }

    IEnumerator QueueUpSound()
    {
        AudioSource sourceToPlayOn = isFirst ? sources[0] : sources[1];
        VolumeWrapper volumeToIncrease = isFirst ? volumes[0] : volumes[1];
        VolumeWrapper volumeToDecrease = isFirst ? volumes[1] : volumes[0];

        // Waits until this source's previous fade-out has reached zero before reusing it.
        while (volumeToIncrease.volume != 0)
        {
            yield return null;
        }

        // Starts somewhere in the first half of the clip, e.g. between 0 and 60 seconds of a 120
        // second song.
        float randomStartingTime = Random.Range(0, currentSong.length * 0.5f);

        sourceToPlayOn.clip = currentSong;
        sourceToPlayOn.time = randomStartingTime;
        sourceToPlayOn.Play();

        StartCoroutine(FadeLoopVolume(volumeToIncrease, 0, 1, fadeTime));
        StartCoroutine(FadeLoopVolume(volumeToDecrease, volumeToDecrease.volume, 0, fadeTime));

        isFirst = !isFirst;
    }

    IEnumerator FadeLoopVolume(VolumeWrapper source, float startVolume, float targetVolume, float duration)
    {
        float startTime = Time.time;
        float elapsedTime = 0;

        source.volume = startVolume;

        // Linear fade over scaled time, e.g. with a duration of 0.5 the level is halfway at 0.25
        // seconds. The final assignment lands exactly on the target.
        while (elapsedTime < duration)
        {
            source.volume = Mathf.Lerp(startVolume, targetVolume, elapsedTime / duration);
            elapsedTime = Time.time - startTime;

            yield return null;
        }

        source.volume = targetVolume;
    }

    public void Pause()
    {

    }

    public void Resume()
    {

    }
}
