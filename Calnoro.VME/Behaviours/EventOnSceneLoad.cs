/*
 * Fires its inspector-assigned UnityEvent once, from Start, when this component first becomes
 * active in the scene.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Calnoro.VME.Behaviours
{
    public class EventOnSceneLoad : MonoBehaviour
    {
        [SerializeField] private UnityEvent OnSceneLoadEvent;
        
        private void Start()
        {
            OnSceneLoadEvent.Invoke();
        }
    }
}
