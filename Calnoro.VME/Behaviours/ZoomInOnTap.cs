/*
 * Lets a tapped object ask the scene's ZoomController to zoom onto a target, at a distance scaled
 * by the object's own x scale. Instances can link to previous and next instances, forming a chain.
 * Stepping along that chain fires this instance's zoom-out event and then taps the neighbour,
 * which publishes its own neighbour availability to the shared bool variables. The controller is
 * looked up once in Awake, so a ZoomController must exist in the scene before OnTap runs.
 */
using UnityEngine;
using Calnoro.VME.Interface;
using Calnoro.VME.Player;
using UnityEngine.Events;
using Calnoro.VME.Variables;

namespace Calnoro.VME.Behaviours
{
    public class ZoomInOnTap : MonoBehaviour, ITap, IZoom
    {
        [SerializeField]
        private Transform zoomTarget;
        [SerializeField]
        private float zoomDistance = 2f;

        [SerializeField]
        private UnityEvent onZoomInEvent;
        [SerializeField]
        private UnityEvent onZoomOutEvent;

        public ZoomInOnTap previousZoom;
        public ZoomInOnTap nextZoom;

        public bool hasPrevious => (previousZoom != null);
        public bool hasNext => (nextZoom != null);

        [SerializeField]
        private BoolVariable previousZoomAvailable;
        [SerializeField]
        private BoolVariable nextZoomAvailable;

        private ZoomController _zoomController;

        /// <summary>
        /// Awake the component.
        /// </summary>
        private void Awake() 
        {
            _zoomController = FindObjectOfType<ZoomController>();
        }

        /// <summary>
        /// Executes tap functions.
        /// </summary>
        public void OnTap() 
        {
            // The distance grows with the object's x scale, so zoomDistance 2 at scale 1.5 gives
            // 3; the component passes itself along with the target.
            _zoomController.ZoomTo(this, zoomTarget, zoomDistance * gameObject.transform.localScale.x);

            // Both bool variables are optional; an unassigned one is simply not updated.
            if (previousZoomAvailable != null) {
                previousZoomAvailable.Value = hasPrevious;
            }

            if (nextZoomAvailable != null) {
                nextZoomAvailable.Value = hasNext;
            }
        }

        /// <summary>
        /// Triggers OnZoomIn events.
        /// </summary>
        public void OnZoomIn() 
        {
            onZoomInEvent.Invoke();
        }

        /// <summary>
        /// Triggers OnZoomOut events.
        /// </summary>
        public void OnZoomOut() 
        {
            onZoomOutEvent.Invoke();
        }

        /// <summary>
        /// Zooms out and execute tap on previous scheduled zoom.
        /// </summary>
        public void OnZoomPrevious() 
        {
            // At either end of the chain the call does nothing, so no zoom-out event fires.
            if (!hasPrevious) { return; }
            onZoomOutEvent.Invoke();
            previousZoom.OnTap();
        }

        /// <summary>
        /// Zooms out and execute tap on next scheduled zoom.
        /// </summary>
        public void OnZoomNext() 
        {
            if (!hasNext) { return; }
            onZoomOutEvent.Invoke();
            nextZoom.OnTap();
        }

        /// <summary>
        /// Exposes the component's GameObject through IZoom.
        /// </summary>
        GameObject IZoom.gameObject => gameObject;
    }
}
