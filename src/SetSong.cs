/*
 * On Start, passes MusicPlayer this object's song, or the current world's music when none is set.
 * With neither, the music is left as is.
 */
using UnityEngine;

public class SetSong : MonoBehaviour
{
    [SerializeField] AudioClip song;

    void Start()
    {
        if(song != null)
        {
            MusicPlayer.Instance.ChangeSong(song);
        }
        else
        {
            AudioClip clip = GameInformation.Instance.CurrentWorldData.WorldMusic;

            if(clip != null)
            {
                MusicPlayer.Instance.ChangeSong(clip);
            }
        }
    }
}
