/*
 * Plays media on an AVPro MediaPlayer while its object is zoomed in, and resumes from the saved
 * position on the next zoom-in. OnZoomIn starts the PlayMedia coroutine. OnZoomOut saves the
 * playback time into _currentTime, closes the media and stops that coroutine, so the next zoom-in
 * seeks back to where playback stopped.
 */
using System.Collections;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace Calnoro.VME.Media
{
    [RequireComponent(typeof(MediaPlayer))]
    public class MediaPlayerHandler : MonoBehaviour
    {
        [SerializeField] MediaPlayer mediaPlayer;

        public Texture2D defaultTexture;

        [SerializeField] ApplyToMesh applyToMesh;

        double _currentTime;
        IEnumerator _coroutine;

        void Awake()
        {
            applyToMesh.DefaultTexture = defaultTexture;
            var mediaPlayer = GetComponent<MediaPlayer>();
            mediaPlayer.Events.AddListener(EventHandler);
        }

        void Start()
        {
            _currentTime = 0;
        }

        public void EventHandler(MediaPlayer mediaPlayer, MediaPlayerEvent.EventType eventType, ErrorCode errorCode)
        {
        }

        public void OnZoomIn()
        {
            // The coroutine is kept in _coroutine so CancelPlayMediaTask can stop this exact
            // instance.
            _coroutine = PlayMedia();
            StartCoroutine(_coroutine);
        }

        public void OnZoomOut()
        {
            CancelPlayMediaTask();
        }

        IEnumerator PlayMedia()
        {
            mediaPlayer.OpenMedia(mediaPlayer.MediaReference, false);

            while (mediaPlayer != null && !mediaPlayer.Control.CanPlay()) yield return null;

            // _currentTime is 0 on the first play, and otherwise it holds the time saved at the
            // last zoom-out.
            mediaPlayer.Control.Seek(_currentTime);
            mediaPlayer.Play();

            while (mediaPlayer != null && mediaPlayer.Control.IsPlaying()) yield return null;
        }

        void CancelPlayMediaTask()
        {
            if (mediaPlayer != null)
            {
                // The time is read before CloseMedia, which releases the media that the time comes
                // from.
                _currentTime = mediaPlayer.Control.GetCurrentTime();
                mediaPlayer.CloseMedia();
                Debug.Log(gameObject.name + ": Task cancelled");
            }

            StopCoroutine(_coroutine);
        }
    }
}
