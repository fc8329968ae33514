/*
 * Turns drag input into look rotation for a first-person Cinemachine camera. Awake finds the
 * scene's PovInputController and GenericPlayerController and seeds the stored pitch and yaw from
 * the player's rotation. The controller's OnRotationUpdated event overwrites those angles when the
 * player is turned by other code. During the Aim stage in play mode, each drag delta is added to
 * the stored angles, which become the camera orientation with zero roll.
 */
using System;
using Calnoro.VME._Unsorted;
using Calnoro.VME.Player;
using Cinemachine;
using UnityEngine;

namespace Calnoro.VME.Cinemachine
{
    public class CinemachinePovExtension : CinemachineExtension
    {
        private Transform _playerTransform;
        private GenericPlayerController _playerController;
        private PovInputController _inputController;
        private Vector3 _startingRotation;

        protected override void Awake()
        {
            base.Awake();
            _inputController = Utils.FindObjectOfTypeInScene<PovInputController>(gameObject.scene);
            _playerController = Utils.FindObjectOfTypeInScene<GenericPlayerController>(gameObject.scene);
            _playerTransform = _playerController.transform;
            _startingRotation = new Vector3(_playerTransform.rotation.eulerAngles.x, _playerTransform.rotation.eulerAngles.y, 0);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (_playerController != null)
            {
                _playerController.OnRotationUpdated += UpdateRotation;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_playerController != null)
            {
                _playerController.OnRotationUpdated -= UpdateRotation;
            }
        }

        private void UpdateRotation(Quaternion newRotation)
        {
            _startingRotation = new Vector3(newRotation.eulerAngles.x, newRotation.eulerAngles.y, 0);
        }
        
        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            if (vcam.Follow && stage == CinemachineCore.Stage.Aim && _inputController && Application.isPlaying)
            {
                var deltaInput = _inputController.GetDragDelta();

                // rotate
                _startingRotation.y -= deltaInput.x * (180f / Screen.width);
                // A drag across the full screen width gives 180 degrees of yaw, and a drag across
                // the full height gives 90 degrees of pitch; on a 1920-pixel-wide screen a
                // 96-pixel drag turns 9 degrees.
                _startingRotation.x += deltaInput.y * (90f / Screen.height);
                // Pitch stays between straight up and straight down so the view cannot flip over.
                _startingRotation.x = Mathf.Clamp(_startingRotation.x, -90, 90);
                try
                {
                    state.RawOrientation = Quaternion.Euler(_startingRotation.x, _startingRotation.y, 0);
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0} Exception caught.", e);
                }
            }
        }
    }
}
