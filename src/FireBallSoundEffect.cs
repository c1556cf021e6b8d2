/*
 * Plays a fireball sound on its own quieter, partly 3D AudioSource through the shared
 * AudioHandler.
 */
using UnityEngine;

public class FireBallSoundEffect : MonoBehaviour {

    public AudioSource fireballSource;
    public AudioClip fireballsfx;

    void Start () {
        fireballSource = gameObject.AddComponent<AudioSource>();
        fireballSource.playOnAwake = false;
        fireballSource.volume = 0.2f;
        fireballSource.spatialBlend = 0.3f;
        fireballSource.maxDistance = 50f;
	}

    /// <summary>
    /// The narrowed pitch range stays in AudioHandler until its next ModPitch call, since
    /// PlaySoundEffect does not apply one. A call made while the source is still playing is
    /// skipped.
    /// </summary>
    public void PlaySoundEffect()
    {
        ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);

        ReferenceManager.instance.audioHandler.PlaySoundEffect(fireballSource, fireballsfx);

    }
	
}
