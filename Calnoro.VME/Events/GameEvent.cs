/*
 * A ScriptableObject asset that calls its subscribers and remembers whether it has fired, so
 * RaiseIfNeverRaisedBefore fires only once until Reset clears the flag.
 */
using Calnoro.VME.ScriptableObjects;
using UnityEngine;

namespace Calnoro.VME.Events
{
    [CreateAssetMenu]
    public class GameEvent : ResettableScriptableObject
    {
        public delegate void GameEventDelegate();

        public event GameEventDelegate Raised;

        private bool _hasBeenRaised;

        public void Raise()
        {
            // With no subscribers nothing is called and the flag stays false, so a later
            // RaiseIfNeverRaisedBefore can still fire.
            if (Raised == null)
                return;

            Raised();
            _hasBeenRaised = true;
        }

        public void RaiseIfNeverRaisedBefore()
        {
            if(!_hasBeenRaised)
                Raise();
        }

        public override void Reset()
        {
            _hasBeenRaised = false;
        }
    }
}
