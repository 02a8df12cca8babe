/*
 * Asset describing a sound with variation: each GetNewSound picks a random clip plus a random
 * volume and pitch within the configured ranges.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "VariableSound", order = 3)]
public class VariableSound : ScriptableObject
{
    [SerializeField] AudioClip[] sourceClips;
    [Range(-3f, 3f)] [SerializeField] float minimumPitch = 0.7f;
    [Range(-3f, 3f)] [SerializeField] float maximumPitch = 1.3f;
    [Range(0f, 1f)] [SerializeField] float minimumVolume = 0.8f;
    [Range(0f, 1f)] [SerializeField] float maximumVolume = 1f;

    public RandomizedSound GetNewSound()
    {
        // For a non-empty array the index falls between 0 and Length - 1, because the integer
        // overload excludes the upper bound. An empty array makes the next line throw.
        int randomClipIndex = Random.Range(0, sourceClips.Length);
        AudioClip randomClip = sourceClips[randomClipIndex];

        float randomVolume = Random.Range(minimumVolume, maximumVolume);
        float randomPitch = Random.Range(minimumPitch, maximumPitch);

        return new RandomizedSound(randomClip, randomPitch, randomVolume);
    }
}
