// Stand-in for AVPro Video's MediaPlayer: no decoding, only its state and clock. Opening makes it
// able to play, its clock runs while it plays, Seek sets it, closing stops it.
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode
    {
        None
    }

    public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        public enum EventType
        {
            ReadyToPlay
        }
    }

    public class MediaPlayer : MonoBehaviour
    {
        public string MediaReference;
        public MediaPlayerEvent Events;

        public MediaControl Control { get; } = new MediaControl();

        public bool OpenMedia(string mediaReference, bool autoPlay)
        {
            Control._open = true;
            Control._playing = autoPlay;
            return true;
        }

        public void Play() => Control._playing = Control._open;

        public void CloseMedia()
        {
            Control._open = Control._playing = false;
            Control._time = 0;
        }

        void Update()
        {
            if (Control._playing)
                Control._time += Time.deltaTime;
        }
    }

    public class MediaControl
    {
        internal bool _open;
        internal bool _playing;
        internal double _time;

        public bool CanPlay() => _open;

        public bool IsPlaying() => _playing;

        public double GetCurrentTime() => _time;

        public void Seek(double time) => _time = time;
    }

    public class ApplyToMesh : MonoBehaviour
    {
        public Texture2D DefaultTexture;
    }
}
