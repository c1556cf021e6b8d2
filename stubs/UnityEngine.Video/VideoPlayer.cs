// Stand-in for UnityEngine.Video: a player that plays nothing. It prepares at once on a later frame and
// keeps its address so it can be seen; an address that is no absolute URI raises errorReceived instead.
using System;

namespace UnityEngine.Video
{
    public class VideoClip : Object { }
    public enum VideoSource { Url }
    public enum VideoAudioOutputMode { None, AudioSource }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public string url;
        public bool isLooping;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public Texture texture { get; private set; }
        public bool isPrepared { get; private set; }
        bool preparing;
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public event ErrorEventHandler errorReceived;

        public void Prepare() => preparing = true;
        void Update()
        {
            if (!preparing) return;
            preparing = false;
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute)) { errorReceived?.Invoke(this, "Cannot open " + url); return; }
            isPrepared = true;
            texture = new Texture();
        }
        public void Play() => Debug.Log("Video: plays " + url);
    }
}
