/*
 * Implements ITap so that anything calling OnTap on this object fires the UnityEvent configured in
 * the inspector.
 */
using Calnoro.VME.Interface;
using UnityEngine;
using UnityEngine.Events;

namespace Calnoro.VME.Behaviours
{
    public class EventOnTap : MonoBehaviour, ITap
    {
        [SerializeField] private UnityEvent OnTapEvent;

        public void OnTap()
        {
            OnTapEvent.Invoke();
        }
    }
}
