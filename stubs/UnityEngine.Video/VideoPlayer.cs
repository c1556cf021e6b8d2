// Stand-in for UnityEngine.Video: a player that plays nothing. It prepares at once on a later frame and
// keeps its address so it can be seen.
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

        public void Prepare() => preparing = true;
        void Update()
        {
            if (!preparing) return;
            preparing = false;
            isPrepared = true;
            texture = new Texture();
        }
        public void Play() => Debug.Log("Video: plays " + url);
    }
}
