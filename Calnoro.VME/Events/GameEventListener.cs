/*
 * Subscribes to a GameEvent asset while enabled and passes each raise on to the UnityEvent set in
 * the inspector; disabling the component unsubscribes it, so inactive listeners do not respond.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Calnoro.VME.Events
{
    public class GameEventListener : MonoBehaviour
    {
        [Tooltip("Event to register with.")]
        public GameEvent Event;

        [Tooltip("Response to invoke when Event is raised.")]
        public UnityEvent Response;

        private void OnEnable()
        {
            Event.Raised += OnEventRaised;
        }

        private void OnDisable()
        {
            Event.Raised -= OnEventRaised;
        }

        public void OnEventRaised()
        {
            Response.Invoke();
        }
    }
}
