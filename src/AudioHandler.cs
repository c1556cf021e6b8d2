/*
 * Plays background music and sound effects for the game, but only while
 * PreferenceManager.GetSoundState equals 1. Music runs on one source and is restarted or stopped
 * whenever SettingsScript raises OnSoundSettingsChanged. Sound effects go to sfxAudioSource when
 * it is idle. While it is busy, each new effect gets its own AudioSource added to this GameObject
 * and is tracked with its callback in extraSfxAndEvents. Update polls both, invokes each finished
 * effect's UnityEvent and destroys spent extra sources. The PlaySingleSoundEffect methods give
 * each sound a random pitch offset through ModPitch, whose range OverrideModPitch can narrow for
 * one use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;

public class AudioHandler : MonoBehaviour
{
    public AudioSource MusicAudioSource;
    public AudioSource sfxAudioSource;
    public AudioClip[] BgMusic;
    public AudioClip BgGamePlayMusic,BgGameLostMusic;
    public AudioClip ButtonClickSfx,EmptyTapSfx;

    public float count;

    public float minRandomPitchVal;
    public float maxRandomPitchVal;

    /// <summary>
    /// Set while at least one extra source is tracked, so Update skips the list scan otherwise.
    /// </summary>
    private bool hasExtraSfxCached;

    /// <summary>
    /// Set while sfxAudioSource holds an effect whose end Update has not yet reported through
    /// onSfxDone.
    /// </summary>
    private bool hasSfxCached;

    /// <summary>
    /// Range saved by the first OverrideModPitch so that ModPitch can put it back.
    /// </summary>
    private float minOri;
    private float maxOri;

    private UnityEvent onSfxDone = new UnityEvent();

    private bool pitchModOverridden;

    [SerializeField] public float Timer = 3f;

    /// <summary>
    /// Extra sources created while sfxAudioSource was busy, each paired with the event to invoke
    /// when it stops; the event may be null.
    /// </summary>
    private List<KeyValuePair<AudioSource, UnityEvent>> extraSfxAndEvents = new List<KeyValuePair<AudioSource, UnityEvent>>();

    void Start()
    {
        MusicAudioSource = GetComponent<AudioSource>();
    }


    private void OnEnable()
    {
        SettingsScript.OnSoundSettingsChanged += CheckIfMusicPlaying;
    }
    private void OnDisable()
    {
        SettingsScript.OnSoundSettingsChanged -= CheckIfMusicPlaying;
    }

    /// <summary>
    /// BgMusic must hold at least one clip: with none, Random.Range(0, 0) returns 0 and the index
    /// is out of range. The integer overload excludes its upper bound, so the index stays within
    /// 0..Length-1.
    /// </summary>
    public void CheckIfMusicPlaying() {
        if (PreferenceManager.GetSoundState == 1)
        {
            PlayMusic(BgMusic[UnityEngine.Random.Range(0, BgMusic.Length)]);
               
        }
        else
        {
            MusicAudioSource.Stop();          
        }
    }

    public void StopMusic()
    {
        MusicAudioSource.Stop();
    }

    /// <summary>
    /// Plays background music on the primary source
    /// </summary>
    /// <param name="clip">Clip to be played</param>
    public void PlayMusic(AudioClip clip)
    {
         if(PreferenceManager.GetSoundState == 1) {
             MusicAudioSource.clip = clip;
             MusicAudioSource.Play();
         }
    }

    public void StopSound(AudioClip clip)
    {
         MusicAudioSource.clip = clip;
         MusicAudioSource.Stop();
    }

    /// <summary>
    /// The override holds only until the next ModPitch call, which restores the range saved before
    /// the first override.
    /// </summary>
    public void OverrideModPitch(float min,float max)
    {
        // Only the first override in a row saves the range, so stacked overrides still restore the
        // values in place before any override.
        if (!pitchModOverridden)
        {
            minOri = minRandomPitchVal;
            maxOri = maxRandomPitchVal;
        }

        minRandomPitchVal = min;
        maxRandomPitchVal = max;

        pitchModOverridden = true;
    }

    private void ModPitch(AudioSource s)
    {
        // Resetting to 1 first keeps offsets from adding up across plays on the same source.
        s.pitch = 1;

        float modV = UnityEngine.Random.Range(minRandomPitchVal, maxRandomPitchVal);

        // The integer Range returns 1..999: values 501..999 raise the pitch and 1..500 lower it.
        // Example: with a range of 0.01..0.02 and modV 0.015, the pitch ends at 1.015 or 0.985.
        float posOrNeg = UnityEngine.Random.Range(1, 1000);

        if (posOrNeg > 500)
        {
            s.pitch += modV;
        }
        else
        {
            s.pitch -= modV;
        }

        // Restoring after one use means an override affects only this sound.
        if (pitchModOverridden)
        {
            minRandomPitchVal = minOri;
            maxRandomPitchVal = maxOri;
            pitchModOverridden = false;
        }

    }

    /// <summary>
    /// Plays a sound once on the given source, unless that source is already playing.
    /// </summary>
    /// <param name="source">Source to play the clip on</param>
    /// <param name="clip">Clip to be played</param>
    public void PlaySoundEffect(AudioSource source, AudioClip clip)
    {
        // A call made while the source is busy is dropped rather than layered, and no pitch offset
        // is applied here.
        if(PreferenceManager.GetSoundState == 1 && !source.isPlaying) {
            source.clip = clip;
            source.PlayOneShot(clip);
        }
    }

    public void PlaySingleSoundEffect(AudioClip clip)
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            if (!sfxAudioSource.isPlaying)
            {
                ModPitch(sfxAudioSource);

                sfxAudioSource.clip = clip;
                sfxAudioSource.PlayOneShot(clip);
                // A fresh empty event replaces any earlier callback, so a callback left from a
                // previous effect will not fire for this clip.
                onSfxDone = new UnityEvent();

                hasSfxCached = true;
            }
            else
            {
                // The main source is busy, so a temporary AudioSource is added to let effects
                // overlap; Update destroys it once it stops.
                AudioSource extra = gameObject.AddComponent<AudioSource>();

                ModPitch(extra);

                extra.clip = clip;
                extra.PlayOneShot(clip);

                extraSfxAndEvents.Add(new KeyValuePair<AudioSource, UnityEvent>(extra, null));

                hasExtraSfxCached = true;
            }
        }
    }

    public void PlaySingleSoundEffect(AudioClip clip, UnityEvent onDone)
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            if (!sfxAudioSource.isPlaying)
            {
                ModPitch(sfxAudioSource);

                sfxAudioSource.clip = clip;
                sfxAudioSource.PlayOneShot(clip);
                // The event is stored by reference. Update clears all listeners on this same event
                // after invoking it, so the caller's event comes back empty.
                onSfxDone = onDone;

                hasSfxCached = true;
            }
            else
            {
                AudioSource extra = gameObject.AddComponent<AudioSource>();

                ModPitch(extra);

                extra.clip = clip;
                extra.PlayOneShot(clip);

                extraSfxAndEvents.Add(new KeyValuePair<AudioSource, UnityEvent>(extra, onDone));

                hasExtraSfxCached = true;
            }
        }
    }

    public void PlaySingleSoundEffectLoop(AudioClip clip, UnityEvent onDone)
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            if (!sfxAudioSource.isPlaying)
            {
                ModPitch(sfxAudioSource);

                // Looping keeps isPlaying true until StopSfxLoop, so onDone fires only after that
                // stop. Meanwhile, other effects go to extra sources.
                sfxAudioSource.loop = true;

                sfxAudioSource.clip = clip;
                sfxAudioSource.Play();
                onSfxDone = onDone;

                hasSfxCached = true;
            }
            else
            {
                AudioSource extra = gameObject.AddComponent<AudioSource>();

                ModPitch(extra);

                extra.loop = true;

                extra.clip = clip;
                extra.Play();

                extraSfxAndEvents.Add(new KeyValuePair<AudioSource, UnityEvent>(extra, onDone));

                hasExtraSfxCached = true;
            }
        }
    }

    /// <summary>
    /// Stops the main source's loop if it has one; otherwise stops every looping extra. Update then
    /// sees these sources idle, fires their onDone and destroys each stopped extra.
    /// </summary>
    public void StopSfxLoop()
    {
        if (sfxAudioSource.loop)
        {
            sfxAudioSource.loop = false;
            sfxAudioSource.Stop();
        }
        else
        {
            for (int i = 0; i < extraSfxAndEvents.Count; i++)
            {
                if (extraSfxAndEvents[i].Key.loop)
                {
                    extraSfxAndEvents[i].Key.loop = false;
                    extraSfxAndEvents[i].Key.Stop();
                }
            }
        }
    }

    private void Update()
    {
        if (hasExtraSfxCached)
        {
            // Iterating backward lets RemoveAt run without skipping the next entry.
            for (int i = extraSfxAndEvents.Count - 1; i >= 0; i--)
            {
                if (!extraSfxAndEvents[i].Key.isPlaying)
                {
                    if (extraSfxAndEvents[i].Value != null) {
                        extraSfxAndEvents[i].Value.Invoke();
                    }

                    Destroy(extraSfxAndEvents[i].Key);
                    extraSfxAndEvents.RemoveAt(i);
                }
            }

            // Once the list is empty, the flag is cleared so later frames skip this block.
            if (extraSfxAndEvents.Count == 0)
            {
                extraSfxAndEvents = new List<KeyValuePair<AudioSource, UnityEvent>>();
                hasExtraSfxCached = false;
            }
        }

        // Fires once when the main source goes quiet, then clears listeners so a reused event is
        // not fired again by a later clip.
        if (hasSfxCached && !sfxAudioSource.isPlaying){
            if (onSfxDone != null) {
                onSfxDone.Invoke();
                onSfxDone.RemoveAllListeners();
            }

            hasSfxCached = false;
        }
       
    }
}
