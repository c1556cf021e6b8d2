// Stand-in for UnityEngine.Video: a player that plays nothing. It prepares at once on a later frame
// (raising prepareCompleted) and keeps its address and playing state so they can be seen.
namespace UnityEngine.Video
{
    public class VideoClip : Object { }
    public enum VideoSource { VideoClip, Url }
    public enum VideoAudioOutputMode { None, AudioSource }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;
        public bool playOnAwake = true;
        public string url;
        public VideoClip clip;
        public bool isLooping;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public Texture texture { get; private set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        bool preparing;

        public void Prepare() => preparing = true;
        void Update()
        {
            if (!preparing) return;
            preparing = false;
            isPrepared = true;
            texture = new Texture();
            prepareCompleted?.Invoke(this);
        }
        public void Play()
        {
            isPlaying = true;
            Debug.Log("Video: plays " + url);
        }
    }
}
