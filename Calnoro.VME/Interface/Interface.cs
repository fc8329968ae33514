using Cinemachine;

namespace Calnoro.VME.Interface
{
    public interface IResettable
    {
        /// <summary>
        /// On a MonoBehaviour, Unity's editor also calls a method named Reset when the component is
        /// first added or reset from the inspector.
        /// </summary>
        void Reset();
    }

    public interface ITap
    {
        void OnTap();
    }

    public interface IVirtualCamera
    {
        /// <summary>
        /// Gets trigger when the camera is activated.
        /// </summary>
        /// <param name="nextCamera">The next camera.</param>
        /// <param name="previousCamera">The previous camera.</param>
        void OnCameraActivated(ICinemachineCamera nextCamera, ICinemachineCamera previousCamera);

        /// <summary>
        /// Gets trigger when the camera is deactivated.
        /// </summary>
        void OnCameraDeactivated();
    }

    public interface IZoom
    {
        /// <summary>
        /// Named in lowercase so that a MonoBehaviour's inherited gameObject property satisfies
        /// this member without extra code.
        /// </summary>
        UnityEngine.GameObject gameObject { get; }

        bool hasNext { get; }
        bool hasPrevious { get; }

        /// <summary>
        /// Gets trigger when the camera is zoomed in.
        /// </summary>
        void OnZoomIn();

        /// <summary>
        /// Gets trigger when the camera is zoomed out.
        /// </summary>
        void OnZoomOut();

        /// <summary>
        /// Gets trigger when jumps to the next zoom scheduled.
        /// </summary>
        void OnZoomNext();

        /// <summary>
        /// Gets trigger when jumps to the previous zoom scheduled.
        /// </summary>
        void OnZoomPrevious();
    }
}
