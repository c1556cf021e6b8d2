/*
 * Plays one randomly chosen crowd clip once at Start, and only when the stored sound state is 1.
 */
using UnityEngine;

public class AudienceAudio : MonoBehaviour
{
    public AudioSource _audioSource;
    public AudioClip[] audienceSounds;

    // Use this for initialization
    void Start()
    {
        PlayAudio();
    }

    void PlayAudio()
    {
       
        if (PreferenceManager.GetSoundState == 1)
        {
            int randomClip = Random.Range(0, audienceSounds.Length);
            _audioSource.clip = audienceSounds[randomClip];
            _audioSource.Play();
        }
    }
}
