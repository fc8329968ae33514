/*
 * Adds a vertical bob to a Cinemachine camera that grows with the player's NavMeshAgent speed.
 * Awake finds the GenericPlayerController in the same scene and caches its agent. After the Body
 * stage of each pipeline pass, a sine offset is added to the position correction, so a standing
 * player gets no shake.
 */
using Calnoro.VME._Unsorted;
using Calnoro.VME.Player;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;

namespace Calnoro.VME.Cinemachine
{
    [AddComponentMenu("")]
    [ExecuteInEditMode]
    [SaveDuringPlay]
    public class CinemachineCameraShakeExtension : CinemachineExtension
    {
        [Tooltip("Amplitude of the shake")]
        public float Range = 0.5f;
        
        public float Freq = 0.5f;
        
        private NavMeshAgent _navMeshAgent;

        protected override void Awake()
        {
            base.Awake();
            var player = Utils.FindObjectOfTypeInScene<GenericPlayerController>(gameObject.scene);
            _navMeshAgent = player.GetComponent<NavMeshAgent>();
        }

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            if(_navMeshAgent == null)
                return;
            
            // Position stage comes first
            if (stage != CinemachineCore.Stage.Body)
                return;

            var shakeOffset = GetOffset(_navMeshAgent.velocity.magnitude);
            state.PositionCorrection += shakeOffset;
        }

        private Vector3 GetOffset(float v)
        {
            // Offset y is sin(time / Freq) * speed * Range: speed 2 with Range 0.5 peaks at 1
            // unit, and Freq 0.5 gives a period of about 3.14 seconds.
            return new Vector3(0,Mathf.Sin( Time.time / Freq) * v * Range ,0);
        }
    }
}
