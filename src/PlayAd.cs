/*
 * Streams a video from a URL held in remote settings into a RawImage. PlayVideoCaller shows the
 * activity indicator and starts the playVideo coroutine, which prepares a VideoPlayer, waits for
 * it, binds its texture and starts playback. onDone then fires onDoneEvent and stops the
 * indicator. When shouldPlayOnStart is set, the video plays at once on the first enable and one
 * second after each later enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PlayAd : MonoBehaviour
{
    public UnityEngine.UI.RawImage video;
    public UnityEngine.Video.VideoClip videoToPlay;

    public bool shouldLoop = false;
    public bool shouldPlayOnStart = false;
    public bool shouldShowLoading = true;

    public CrossPromoButton crossPromoButton;
    
    public UnityEngine.UI.Button ButtonForClick;

    public UnityEvent onDoneEvent;

    UnityEngine.Video.VideoPlayer videoPlayer;
    UnityEngine.Video.VideoSource videoSource;

    bool hasEnabledOnce = false;
    /// <summary>
    /// This field is static, so it is shared by every PlayAd; showLoading sets it and stopLoading
    /// clears it.
    /// </summary>
    static bool isLoading = false;

    private void Start()
    {

    }


    private void OnEnable()
    {
        // Keeps the image hidden here, so nothing shows from it before playVideo binds a prepared
        // texture.
        video.enabled = false;

        if (hasEnabledOnce)
        {
            if (shouldPlayOnStart)
            {
                // Invoke finds PlayVideoCaller by its name, so renaming that method would silently
                // stop this delayed call.
                Invoke("PlayVideoCaller", 1f);
            }
        }
        else
        {
            if (shouldPlayOnStart)
            {
                PlayVideoCaller();
            }
        }
    }

    private void OnDisable()
    {
        // Marks the first disable, so every later OnEnable takes the delayed path.
        hasEnabledOnce = true;
    }

    /// <summary>
    /// When the remote URL for currentIndex is "Null", the default used when the key is missing,
    /// nothing is played and the cross promo, where there is one, is closed.
    /// </summary>
    public void PlayVideoCaller()
    {
        if (ReferenceManager.instance.remoteSettingsManager._RemoteSettings[1].value[ReferenceManager.instance.remoteSettingsManager.currentIndex].Equals("Null"))
        {
            stopLoading();
            if (crossPromoButton != null)
                crossPromoButton.onClose(false);
            return;
        }

        UnityEngine.Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        showLoading();

        

        // Unity cannot start a coroutine on an inactive object, so in that case playback is
        // skipped.
        if (gameObject.activeInHierarchy)
            StartCoroutine(playVideo());
    }
    IEnumerator playVideo()
    {
        // The VideoPlayer is added once and reused, and the error handler is subscribed only here,
        // so repeated plays don't stack handlers.
        if (videoPlayer == null)
        {
            videoPlayer = gameObject.AddComponent<UnityEngine.Video.VideoPlayer>();
            // A video that can't be prepared ends the wait below and the loading indicator.
            videoPlayer.errorReceived += (source, message) => { StopAllCoroutines(); stopLoading(); };
        }

        videoPlayer.playOnAwake = false;
        videoPlayer.isLooping = shouldLoop;
        videoPlayer.source = UnityEngine.Video.VideoSource.Url;
        videoPlayer.url = ReferenceManager.instance.remoteSettingsManager._RemoteSettings[1].value[ReferenceManager.instance.remoteSettingsManager.currentIndex];
        
        // Audio follows shouldShowLoading: when it is set, track 0 is routed to an AudioSource;
        // otherwise audio output is off.
        if (shouldShowLoading)
        {
            videoPlayer.audioOutputMode = UnityEngine.Video.VideoAudioOutputMode.AudioSource;
            videoPlayer.EnableAudioTrack(0, true);
        }
        else
        {
            videoPlayer.audioOutputMode = UnityEngine.Video.VideoAudioOutputMode.None;
        }

        videoPlayer.Prepare();

        // The texture is only valid once preparation finishes, so the RawImage is assigned after
        // this wait, which errorReceived ends when preparation fails.
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }

        video.texture = videoPlayer.texture;
        videoPlayer.Play();
        // onDone runs as soon as playback starts, not when the clip ends, so onDoneEvent signals
        // that the video is showing.
        onDone();

        // The button is made interactable only here, after the video has begun.
        if (ButtonForClick != null)
            ButtonForClick.interactable = true;
    }
    private void onDone()
    {
        onDoneEvent.Invoke();
        stopLoading();


    }

    void showLoading()
    {
        if (shouldShowLoading)
        {
            isLoading = true;
            UnityEngine.Handheld.StartActivityIndicator();
        }
    }
    private void stopLoading()
    {
        // Called after playback starts, on a player error and on a "Null" URL. It stops the
        // indicator even when shouldShowLoading kept it from starting.
        UnityEngine.Handheld.StopActivityIndicator();
        isLoading = false;
        
    }


}
