/*
 * Moves the player's NavMeshAgent: MoveTo sets a path destination, and WarpTo teleports and
 * rotates the player, then announces the new rotation through OnRotationUpdated. Awake spawns the
 * virtual camera prefabs at the origin, and Start warps to the start pose stored in the current
 * scene asset. OnCameraActivated tells the previously live Cinemachine camera that it was
 * deactivated, when that camera implements IVirtualCamera. Execution order -1 runs this after the
 * input controllers at -2.
 */
using System;
using Cinemachine;
using Calnoro.VME._Unsorted;
using Calnoro.VME.Interface;
using Calnoro.VME.Variables;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace Calnoro.VME.Player
{
    [DefaultExecutionOrder(-1)]
    public class PlayerController : GenericPlayerController
    {
        [SerializeField] GameObject[] virtualCameraPrefabs;
        [SerializeField] SceneVariable currentScene;
        [SerializeField] NavMeshAgent navMeshAgent;
        public override event Action<Quaternion> OnRotationUpdated;

        void Start()
        {
            if (navMeshAgent == null) Debug.LogError("NavMeshAgent not assigned");
            WarpToSceneStartPosition();
        }

        public void WarpToSceneStartPosition()
        {
            // A zero StartPosition counts as unset, so in a scene whose real start point is the
            // origin, the player stays where it was placed.
            if (currentScene.Value != null && currentScene.Value.StartPosition != Vector3.zero)
                WarpTo(currentScene.Value.StartPosition, currentScene.Value.StartRotation);
        }

        void Awake()
        {
            InstantiateVirtualCameras();
        }

        void InstantiateVirtualCameras()
        {
            foreach (var virtualCameraPrefab in virtualCameraPrefabs)
                Instantiate(virtualCameraPrefab, Vector3.zero, Quaternion.identity);
        }

        public override void MoveTo(Vector3 hitPoint)
        {
            navMeshAgent.SetDestination(hitPoint);
            // Clearing isStopped lets the agent resume if it had been stopped.
            navMeshAgent.isStopped = false;
        }

        public override void WarpTo(Transform target)
        {
            WarpTo(target.position, target.rotation);
        }

        public override void WarpTo(Vector3 target, Quaternion rotation)
        {
            // Warp places the agent without pathing; the rotation is set on the transform
            // separately because Warp takes only a position.
            navMeshAgent.Warp(target);
            transform.rotation = rotation;
            OnRotationUpdated?.Invoke(rotation);
        }

        public void OnCameraActivated(ICinemachineCamera nextCamera, ICinemachineCamera previousCamera)
        {
            if (previousCamera == null) return;
            // For a ZoomController, this call disables its input and interactions.
            var virtualCamera = previousCamera.VirtualCameraGameObject.GetComponent<IVirtualCamera>();
            virtualCamera?.OnCameraDeactivated();
        }

        void OnDrawGizmos()
        {
            // draw a ray towards the right of the object
            Gizmos.color = Color.red;
            Gizmos.DrawRay(transform.position, transform.right * 2);

            // draw a ray towards the forward of the object
            Gizmos.color = Color.blue;
            Gizmos.DrawRay(transform.position, transform.forward * 2);

            // draw a ray towards the up of the object
            Gizmos.color = Color.green;
            Gizmos.DrawRay(transform.position, transform.up * 2);
        }
    }
}
