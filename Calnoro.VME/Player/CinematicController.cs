/*
 * Connects a PlayableDirector timeline to tap input. When the timeline plays, tap input and
 * interactions turn on and onCinematicCameraEnabled fires; when it stops, both turn off and
 * onCinematicCameraDisabled fires. A tap skips only after SetSkipTime has armed it: it loads the
 * scene set by SetSkipToScene if there is one, and otherwise jumps the timeline to the skip time
 * once.
 */
using Calnoro.VME.ScriptableObjects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

namespace Calnoro.VME.Player
{
    [RequireComponent(typeof(CinematicInputController))]
    [RequireComponent(typeof(PlayableDirector))]
    public class CinematicController : MonoBehaviour
    {
        [SerializeField] UnityEvent onCinematicCameraEnabled;
        [SerializeField] UnityEvent onCinematicCameraDisabled;

        PlayableDirector _currentDirector;
        float _timeToSkipTo = 0;
        VmeScene _skipToVmeScene;
        /// <summary>
        /// Starts true, so taps do nothing until SetSkipTime arms a skip.
        /// </summary>
        bool _sceneSkipped = true;

        CinematicInputController _inputController;
        bool _interactionsEnabled;

        public bool InteractionsEnabled
        {
            get => _interactionsEnabled;
            set => _interactionsEnabled = value;
        }

        void Awake()
        {
            _inputController = GetComponent<CinematicInputController>();
            _currentDirector = GetComponent<PlayableDirector>();
        }

        void OnEnable()
        {
            // Awake has already run, so these are the components it found; the null checks guard
            // against either one being missing.
            if (_currentDirector != null)
            {
                _currentDirector.played += OnCinematicPlay;
                _currentDirector.stopped += OnCinematicStop;
            }

            if (_inputController != null)
                _inputController.OnTap += OnTap;
        }

        void OnDisable()
        {
            if (_currentDirector != null)
            {
                _currentDirector.played -= OnCinematicPlay;
                _currentDirector.stopped -= OnCinematicStop;
            }

            if (_inputController != null)
                _inputController.OnTap -= OnTap;
        }

        void OnCinematicPlay(PlayableDirector director)
        {
            InteractionsEnabled = true;
            _inputController.EnableInput();
            onCinematicCameraEnabled.Invoke();
        }

        void OnCinematicStop(PlayableDirector director)
        {
            InteractionsEnabled = false;
            _inputController.DisableInput();
            onCinematicCameraDisabled.Invoke();
        }

        void OnTap(Vector2 position, float time)
        {
            if (!InteractionsEnabled) return;

            if (!_sceneSkipped)
            {
                if (_skipToVmeScene != null)
                {
                    // _sceneSkipped is not set in this branch, so a skip to a scene stays armed
                    // for later taps.
                    SceneManager.LoadScene(_skipToVmeScene.SceneFilename);
                }
                else
                {
                    // Example: after SetSkipTime(42), a tap moves playback to 42 seconds, and
                    // later taps do nothing until SetSkipTime is called again.
                    _currentDirector.time = _timeToSkipTo;
                    _sceneSkipped = true;
                }
            }
        }

        public void SetSkipTime(float skipTime)
        {
            _timeToSkipTo = skipTime;
            _sceneSkipped = false;
        }

        public void SetSkipToScene(VmeScene vmeScene)
        {
            _skipToVmeScene = vmeScene;
        }

        public void ChangeScene(VmeScene vmeScene)
        {
            // Loads the scene directly, regardless of the skip state or whether interactions are
            // enabled.
            SceneManager.LoadScene(vmeScene.SceneFilename);
        }
    }
}
