/*
 * Turns the generated TouchControls input actions into C# events for touch start, touch end, tap,
 * drag, pinch and mouse wheel. Awake creates the controls and Start subscribes to the contact, tap
 * and wheel actions. Drag and pinch are not action callbacks: Update raises them every frame while
 * the flags set by those callbacks are true, and pinch takes precedence over drag. The actions
 * stay inactive until EnableInput enables them; CinematicController and ZoomController switch
 * input on and off through EnableInput and DisableInput. Execution order -2 runs this before
 * PlayerController at -1.
 */
using Calnoro.VME.Input;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Calnoro.VME.Player
{
    [DefaultExecutionOrder(-2)]
    public class InputController : MonoBehaviour
    {
        public delegate void StartTouch(Vector2 position, float time);

        public delegate void EndTouch(Vector2 position, float time);

        public delegate void Drag(Vector2 position, float time);

        public delegate void Pinch(float delta, float time);

        public delegate void Tap(Vector2 position, float time);

        public delegate void MouseWheel(Vector2 position, float time);

        public event StartTouch OnStartTouch;
        public event Drag OnDrag;
        public event EndTouch OnEndTouch;
        public event Pinch OnPinch;
        public event Tap OnTap;
        public event MouseWheel OnMouseWheel;

        /// <summary>
        /// Null only before Awake has run; every method that uses it checks for null, so earlier
        /// calls do nothing.
        /// </summary>
        TouchControls _touchControls;

        /// <summary>
        /// Set when the primary contact starts, and cleared when it is released or recognised as a
        /// tap.
        /// </summary>
        bool _isDragging;
        bool _isPinching;

        /// <summary>
        /// The distance between the two contacts at the previous pinch reading; GetPinchDelta
        /// subtracts the current distance from it.
        /// </summary>
        float _lastPinchDistance;

        public void EnableInput()
        {
            _touchControls?.Enable();
        }

        public void DisableInput()
        {
            _touchControls?.Disable();
        }

        void Awake()
        {
            _touchControls = new TouchControls();
        }

        void Start()
        {
            if (_touchControls == null) return;

            _touchControls.Touch.PrimaryContact.started += ctx => StartTouchPrimary(ctx);
            _touchControls.Touch.PrimaryContact.canceled += ctx => EndTouchPrimary(ctx);
            _touchControls.Touch.PrimaryContactTap.performed += ctx => TapPrimary(ctx);
            _touchControls.Touch.MouseWheel.performed += ctx => MouseWheelScrolled(ctx);

            _touchControls.Touch.SecondaryContact.started += ctx => StartTouchSecondary(ctx);
            _touchControls.Touch.SecondaryContact.canceled += ctx => EndTouchSecondary(ctx);
        }

        void Update()
        {
            if (_touchControls == null) return;

            // While a second finger is down, only pinch events fire, even though the primary
            // contact is still held.
            if (_isPinching)
            {
                OnPinch?.Invoke(GetPinchDelta(), Time.time);
            }
            else if (_isDragging)
            {
                OnDrag?.Invoke(_touchControls.Touch.PrimaryPosition.ReadValue<Vector2>(), Time.time);
            }
        }

        void StartTouchPrimary(InputAction.CallbackContext ctx)
        {
            if (_touchControls != null)
            {
                // ctx.startTime is when the contact began, while the end and tap handlers report
                // ctx.time.
                OnStartTouch?.Invoke(_touchControls.Touch.PrimaryPosition.ReadValue<Vector2>(),
                    (float) ctx.startTime);
                _isDragging = true;
            }
        }

        void EndTouchPrimary(InputAction.CallbackContext ctx)
        {
            if (_touchControls != null)
            {
                OnEndTouch?.Invoke(_touchControls.Touch.PrimaryPosition.ReadValue<Vector2>(), (float) ctx.time);
                _isDragging = false;
            }
        }

        void StartTouchSecondary(InputAction.CallbackContext ctx)
        {
            if (_touchControls == null) return;

            // The baseline is captured first, so the first Update delta measures change from the
            // moment the second finger landed; the zero pinch lets listeners react to the pinch
            // starting.
            _lastPinchDistance = GetPinchDistance();
            OnPinch?.Invoke(0, Time.time);
            _isPinching = true;
        }

        void EndTouchSecondary(InputAction.CallbackContext ctx)
        {
            if (_touchControls == null) return;

            _isPinching = false;
        }

        void TapPrimary(InputAction.CallbackContext ctx)
        {
            if (_touchControls != null)
            {
                OnTap?.Invoke(_touchControls.Touch.PrimaryPosition.ReadValue<Vector2>(), (float) ctx.time);
                // Clearing the flag stops Update from sending drag events after the contact was
                // recognised as a tap.
                _isDragging = false;
            }
        }
        
        void MouseWheelScrolled(InputAction.CallbackContext ctx)
        {
            // The cast fails at runtime if the bound action's value is not a Vector2.
            OnMouseWheel?.Invoke((Vector2) ctx.ReadValueAsObject(), (float) ctx.time);
        }

        public Vector2 PrimaryPosition()
        {
            if (_touchControls != null)
            {
                return _touchControls.Touch.PrimaryPosition.ReadValue<Vector2>();
            }

            return Vector2.zero;
        }

        public Vector2 GetDragDelta()
        {
            if (_touchControls != null && _isDragging)
            {
                return _touchControls.Touch.PrimaryDelta.ReadValue<Vector2>();
            }

            return Vector2.zero;
        }

        public float GetPinchDelta()
        {
            if (_touchControls != null && _isPinching)
            {
                // Each reading moves the baseline forward, so every call consumes the change; a
                // caller other than Update splits the delta with it. Example: a baseline of 200
                // and a current distance of 180 give 20, which is positive when the fingers move
                // together, and the next call measures from 180.
                var distance = GetPinchDistance();
                var diffDistance = _lastPinchDistance - distance;
                _lastPinchDistance = distance;
                return diffDistance;
            }

            return 0;
        }

        float GetPinchDistance()
        {
            return Vector2.Distance(
                _touchControls.Touch.SecondaryPosition.ReadValue<Vector2>(),
                _touchControls.Touch.PrimaryPosition.ReadValue<Vector2>()
            );
        }

        public bool isDragging => _isDragging;
        public bool isPinching => _isPinching;
    }
}
