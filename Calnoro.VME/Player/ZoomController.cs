/*
 * Drives a Cinemachine zoom camera that follows a target transform spawned in Awake. ZoomTo moves
 * that target onto an object's transform, sets the camera distance, raises the camera priority to
 * 9999, calls the object's OnZoomIn and raises onZoomInEvent; the zoom-out event drops the
 * priority to -1 and releases the object. While zoomed in and interactive, the mouse wheel and
 * pinch slide the target along its forward axis, and drag pans it along its right and up axes.
 * Interactions switch on when Cinemachine activates this camera, and off when PlayerController
 * reports it deactivated.
 */
using Cinemachine;
using Calnoro.VME.Events;
using Calnoro.VME.Interface;
using UnityEngine;

namespace Calnoro.VME.Player
{
    [RequireComponent(typeof(ZoomInputController))]
    [RequireComponent(typeof(CinemachineVirtualCamera))]
    public class ZoomController : MonoBehaviour, IVirtualCamera
    {
        [SerializeField] GameEvent onZoomInEvent;
        [SerializeField] GameEvent onZoomOutEvent;
        [SerializeField] GameEvent onZoomPreviousEvent;
        [SerializeField] GameEvent onZoomNextEvent;

        [SerializeField] GameObject followTargetPrefab;

        Transform _followTarget;
        ZoomInputController _inputController;
        IZoom _zoomObject;
        bool _isZoomedIn;
        CinemachineVirtualCamera _zoomCamera;

        bool _interactionsEnabled;

        public bool InteractionsEnabled
        {
            get => _interactionsEnabled;
            set => _interactionsEnabled = value;
        }

        void OnEnable()
        {
            // Awake runs before OnEnable, so _inputController is already set here.
            _inputController.OnMouseWheel += OnMouseWheel;
            _inputController.OnDrag += OnDrag;
            _inputController.OnPinch += OnPinch;
            onZoomOutEvent.Raised += OnZoomOut;
            onZoomPreviousEvent.Raised += OnZoomPrevious;
            onZoomNextEvent.Raised += OnZoomNext;
        }

        void OnDisable()
        {
            _inputController.OnMouseWheel -= OnMouseWheel;
            _inputController.OnDrag -= OnDrag;
            _inputController.OnPinch -= OnPinch;
            onZoomOutEvent.Raised -= OnZoomOut;
            onZoomPreviousEvent.Raised -= OnZoomPrevious;
            onZoomNextEvent.Raised -= OnZoomNext;
        }

        void Awake()
        {
            _zoomCamera = GetComponent<CinemachineVirtualCamera>();
            _inputController = GetComponent<ZoomInputController>();

            // One follow target is created per controller and reused for every zoom; SetZoom
            // overwrites its starting position.
            _followTarget = Instantiate(followTargetPrefab, new Vector3(0, 0, 0.5f), Quaternion.identity).transform;
            _zoomCamera.Follow = _followTarget;
            _zoomCamera.LookAt = _followTarget;
        }

        void OnMouseWheel(Vector2 position, float time)
        {
            if (!InteractionsEnabled)
                return;

            if (_isZoomedIn)
            {
                // Here, position is the scroll value; a y of 10 moves the target 1 unit along its
                // forward axis.
                _followTarget.position += _followTarget.forward * (position.y * 0.1f);
            }
        }

        void OnPinch(float delta, float time)
        {
            if (!InteractionsEnabled)
                return;

            if (_isZoomedIn)
            {
                // The pinch delta is positive when the fingers close, so after the sign flip a
                // delta of 20 moves the target 0.02 units backward along its forward axis.
                _followTarget.position += _followTarget.forward * (delta * -1 * 0.001f);
            }
        }

        void OnDrag(Vector2 position, float time)
        {
            if (!InteractionsEnabled)
                return;

            if (_isZoomedIn)
            {
                // The position argument is ignored; the per-frame drag delta from the input
                // controller is used instead.
                var delta = _inputController.GetDragDelta();

                // The negative factor moves the target opposite to the finger: a delta x of 50
                // shifts it 0.05 units toward its left.
                _followTarget.position += _followTarget.right * (delta.x * -0.001f);
                _followTarget.position += _followTarget.up * (delta.y * -0.001f);
            }
        }
        
        void SetZoom(IZoom zoomObject, Transform followTransform, float zoomDistance = 2.0f)
        {
            _zoomObject = zoomObject;

            _followTarget.position = followTransform.position;
            _followTarget.rotation = followTransform.rotation;

            // Places the camera zoomDistance units back along the z axis from the target, or 2
            // units when no distance is given.
            _zoomCamera.GetCinemachineComponent<CinemachineTransposer>().m_FollowOffset = new Vector3(0f, 0f, -zoomDistance);

            // A priority of 9999 lets this camera win over virtual cameras with a lower priority.
            _zoomCamera.Priority = 9999;
            _zoomObject.OnZoomIn();
            _isZoomedIn = true;
            onZoomInEvent.Raise();
        }

        void OnZoomOut()
        {
            _zoomCamera.Priority = -1;
            _zoomObject.OnZoomOut();
            // Cleared so that a later ZoomTo for the same object passes the Equals check again.
            _zoomObject = null;
            _isZoomedIn = false;
        }
        
        void OnZoomPrevious()
        {
            _zoomObject.OnZoomPrevious();
        }
        
        void OnZoomNext()
        {
            _zoomObject.OnZoomNext();
        }

        public void ZoomTo(IZoom zoomObject, Transform followTransform, float zoomDistance)
        {
            // Zooming to the object that is already zoomed on does nothing, so OnZoomIn and
            // onZoomInEvent are not repeated.
            if (zoomObject.Equals(_zoomObject))
                return;

            SetZoom(zoomObject, followTransform, zoomDistance);
        }

        public void OnCameraActivated(ICinemachineCamera nextCamera, ICinemachineCamera previousCamera)
        {
            // Only this camera's own activation enables input; the activation of any other camera
            // is ignored here.
            if (nextCamera != null && nextCamera.Equals(_zoomCamera))
            {
                InteractionsEnabled = true;
                _inputController.EnableInput();
            }
        }

        public void OnCameraDeactivated()
        {
            InteractionsEnabled = false;
            _inputController.DisableInput();
        }
        
        void OnDrawGizmos()
        {
            // draw a ray towards the right of the object
            Gizmos.color = Color.red;
            Gizmos.DrawRay(_followTarget.position, _followTarget.right * 2);

            // draw a ray towards the forward of the object
            Gizmos.color = Color.blue;
            Gizmos.DrawRay(_followTarget.position, _followTarget.forward * 2);

            // draw a ray towards the up of the object
            Gizmos.color = Color.green;
            Gizmos.DrawRay(_followTarget.position, _followTarget.up * 2);
        }
    }
}
