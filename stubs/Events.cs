// Stand-in for UnityEngine.Events: listeners called in order. Instantiate points those of a copied
// prefab at the copy, as Unity does with its persistent listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        protected List<Delegate> _calls = new List<Delegate>();

        internal UnityEventBase Copy(Dictionary<object, object> copies)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy._calls = _calls.Select(call => call.Target != null && copies.TryGetValue(call.Target, out var target)
                ? Delegate.CreateDelegate(call.GetType(), target, call.Method)
                : call).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(Action call) => _calls.Add(call);

        public void Invoke()
        {
            foreach (Action call in _calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(Action<T0, T1> call) => _calls.Add(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Action<T0, T1> call in _calls.ToArray())
                call(arg0, arg1);
        }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        /// <summary>
        /// No Invoke here, unlike Unity's three-argument UnityEvent, so its listeners are never
        /// called.
        /// </summary>
        public void AddListener(Action<T0, T1, T2> call) => _calls.Add(call);
    }
}
