using System;
using System.Collections.Generic;
using Cinemachine;
using Calnoro.VME._Unsorted;
using Calnoro.VME.Interface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Calnoro.VME.Player
{
    [RequireComponent(typeof(PovInputController))]
    [RequireComponent(typeof(CinemachineVirtualCamera))]
    public class PovController : MonoBehaviour, IVirtualCamera
    {
        [SerializeField] GameObject movementMarkerPrefab;

        [SerializeField] UnityEvent OnPovCameraEnabled;
        [SerializeField] UnityEvent OnPovCameraDisabled;

        // Interaction variables
        Camera _mainCamera;
        GenericPlayerController _playerController;
        PovInputController _inputController;
        CinemachineVirtualCamera _povCamera;
        EventSystem _eventSystem;
        GraphicRaycaster[] _graphicsRaycasters;
        bool _interactionsEnabled;

        public bool InteractionsEnabled
        {
            get => _interactionsEnabled;
            set => _interactionsEnabled = value;
        }

        void Awake()
        {
            // private variables
            InitialisePrivateVariables();
        }

        void InitialisePrivateVariables()
        {
            var parentScene = gameObject.scene;
            _eventSystem = Utils.FindObjectOfTypeInScene<EventSystem>(parentScene);
            _graphicsRaycasters = Utils.FindObjectsOfTypeInScene<GraphicRaycaster>(parentScene);
            _povCamera = GetComponent<CinemachineVirtualCamera>();
            _inputController = GetComponent<PovInputController>();
            _playerController = Utils.FindObjectOfTypeInScene<GenericPlayerController>(parentScene);
            _povCamera.Follow = _playerController.transform;
            _mainCamera = Utils.FindGameObjectWithTagInScene(parentScene, "MainCamera").GetComponent<Camera>();
        }

        void OnEnable()
        {
            _inputController.OnTap += OnTap;
        }

        void OnDisable()
        {
            _inputController.OnTap -= OnTap;
        }

        void OnTap(Vector2 position, float time)
        {
            if (HandleUIInteraction(position))
                return;

            if (!InteractionsEnabled)
                return;

            HandleWorldInteraction(position);
        }

        bool HandleUIInteraction(Vector2 tapPosition)
        {
            PointerEventData pointerEventData = new PointerEventData(_eventSystem) { position = tapPosition};
            List<RaycastResult> uiRaycastResults = new List<RaycastResult>();

            foreach (var graphicsRaycaster in _graphicsRaycasters)
            {
                if (graphicsRaycaster != null)
                    graphicsRaycaster.Raycast(pointerEventData, uiRaycastResults);
            }

            return uiRaycastResults.Count > 0;
        }

        bool HandleWorldInteraction(Vector2 position)
        {
            var ray = _mainCamera.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out var hit))
            {
                var interactors = hit.collider.gameObject.GetComponents<ITap>();

                if (interactors.Length <= 0)
                {
                    Instantiate(movementMarkerPrefab, hit.point, Quaternion.identity);
                    _playerController.MoveTo(hit.point);
                    return true;
                }

                foreach (var interactor in interactors)
                    interactor.OnTap();
            }

            return true;
        }

        public void OnCameraActivated(ICinemachineCamera nextCamera, ICinemachineCamera previousCamera)
        {
            if (nextCamera != null && nextCamera.Equals(_povCamera))
            {
                InteractionsEnabled = true;
                _inputController.EnableInput();
                OnPovCameraEnabled.Invoke();
            }
        }

        public void OnCameraDeactivated()
        {
            InteractionsEnabled = false;
            _inputController.DisableInput();
            OnPovCameraDisabled.Invoke();
        }
    }
}
