// Stand-in for Cinemachine: virtual cameras and their extensions, and the brain on the main
// camera, which each frame makes the camera of highest Priority live and moves the main camera
// to that camera's state.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        GameObject VirtualCameraGameObject { get; }
    }

    public class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        public Transform Follow;
        public Transform LookAt;
        public int Priority;
        public UnityEvent<ICinemachineCamera, ICinemachineCamera> m_OnCameraLive;

        public GameObject VirtualCameraGameObject => gameObject;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        /// <summary>
        /// This stub looks on the camera's own object; Cinemachine keeps pipeline components on a
        /// hidden child and looks there.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : Component => GetComponent<T>();
    }

    public class CinemachineTransposer : MonoBehaviour
    {
        public Vector3 m_FollowOffset;
    }

    public static class CinemachineCore
    {
        public enum Stage
        {
            Body,
            Aim
        }
    }

    public struct CameraState
    {
        public Vector3 RawPosition;
        public Vector3 PositionCorrection;
        public Quaternion RawOrientation;
    }

    public class SaveDuringPlayAttribute : Attribute;

    public abstract class CinemachineExtension : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected internal abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public UnityEvent<ICinemachineCamera, ICinemachineCamera> m_CameraActivatedEvent;
        CinemachineVirtualCameraBase _live;

        public ICinemachineCamera ActiveVirtualCamera => _live;

        void LateUpdate()
        {
            // This stub cuts to the new live camera at once, and on equal Priority takes whichever
            // it finds first; Cinemachine blends over time by default and prefers the camera
            // activated most recently.
            var live = FindObjectsOfType<CinemachineVirtualCameraBase>().OrderByDescending(c => c.Priority).FirstOrDefault();
            if (live == null)
                return;

            if (live != _live)
            {
                var previous = _live;
                _live = live;
                live.m_OnCameraLive.Invoke(live, previous);
                m_CameraActivatedEvent.Invoke(live, previous);
            }

            // The transposer keeps its offset in the Follow target's frame; the camera looks as the target does.
            var state = new CameraState { RawPosition = live.Follow.position, RawOrientation = live.Follow.rotation };
            var transposer = live.GetComponent<CinemachineTransposer>();
            if (transposer)
                state.RawPosition += live.Follow.rotation * transposer.m_FollowOffset;
            foreach (var stage in new[] { CinemachineCore.Stage.Body, CinemachineCore.Stage.Aim })
            {
                foreach (var extension in live.gameObject.GetComponents<CinemachineExtension>())
                    extension.PostPipelineStageCallback(live, stage, ref state, Time.deltaTime);
            }

            transform.position = state.RawPosition + state.PositionCorrection;
            transform.rotation = state.RawOrientation;
        }
    }
}
