// Stand-in for Unity's Input System: an action fires only while enabled. The example sends
// device input to every enabled action of a name, as the project's bindings would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled
    }

    public class InputAction
    {
        static readonly List<InputAction> Enabled = new List<InputAction>();
        readonly string _name;
        object _value;
        double _startTime;

        public InputAction(string name)
        {
            _name = name;
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            if (!Enabled.Contains(this))
                Enabled.Add(this);
        }

        public void Disable() => Enabled.Remove(this);

        /// <summary>
        /// A value of another type gives default in this stub; the Input System throws
        /// InvalidOperationException.
        /// </summary>
        public T ReadValue<T>() where T : struct => _value is T value ? value : default;

        public static void Send(string name, object value, InputActionPhase phase)
        {
            foreach (var action in Enabled.Where(a => a._name == name).ToList())
            {
                action._value = value;
                if (phase == InputActionPhase.Started)
                    action._startTime = Time.time;
                var callback = phase == InputActionPhase.Started ? action.started : phase == InputActionPhase.Performed ? action.performed : action.canceled;
                callback?.Invoke(new CallbackContext(action));
            }
        }

        public readonly struct CallbackContext
        {
            readonly InputAction _action;

            internal CallbackContext(InputAction action)
            {
                _action = action;
            }

            public double startTime => _action._startTime;
            /// <summary>
            /// This stub times contexts with Time.time; the Input System uses its own real-time
            /// clock.
            /// </summary>
            public double time => Time.time;

            public object ReadValueAsObject() => _action._value;
        }
    }
}
