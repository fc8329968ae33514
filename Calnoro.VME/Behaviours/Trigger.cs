/*
 * Forwards physics trigger enter and exit to UnityEvents, but only for colliders whose own
 * GameObject carries a Player component; any other collider passing through is ignored.
 */
using Calnoro.VME.Player;
using UnityEngine;
using UnityEngine.Events;

namespace Calnoro.VME.Behaviours
{
    public class Trigger : MonoBehaviour
    {
        [SerializeField] private UnityEvent OnTriggerEnterEvent;
        [SerializeField] private UnityEvent OnTriggerExitEvent;

        private void OnTriggerEnter(Collider other)
        {
            if (other.TryGetComponent(out Player.Player _))
            {
                OnTriggerEnterEvent.Invoke();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.TryGetComponent(out Player.Player _))
            {
                OnTriggerExitEvent.Invoke();
            }
        }
    }
}
