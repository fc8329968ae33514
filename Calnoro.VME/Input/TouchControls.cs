using System.Collections.Generic;
using UnityEngine.InputSystem;

namespace Calnoro.VME.Input
{
    /// <summary>
    /// The project's touch actions, as the Input System generates them from TouchControls.inputactions.
    /// </summary>
    public class TouchControls
    {
        public TouchActions Touch { get; } = new TouchActions();

        public void Enable()
        {
            foreach (var action in Touch.All)
                action.Enable();
        }

        public void Disable()
        {
            foreach (var action in Touch.All)
                action.Disable();
        }

        public class TouchActions
        {
            public InputAction PrimaryContact { get; } = new InputAction("PrimaryContact");
            public InputAction PrimaryPosition { get; } = new InputAction("PrimaryPosition");
            public InputAction PrimaryDelta { get; } = new InputAction("PrimaryDelta");
            public InputAction PrimaryContactTap { get; } = new InputAction("PrimaryContactTap");
            public InputAction SecondaryContact { get; } = new InputAction("SecondaryContact");
            public InputAction SecondaryPosition { get; } = new InputAction("SecondaryPosition");
            public InputAction MouseWheel { get; } = new InputAction("MouseWheel");

            internal IEnumerable<InputAction> All => new[] { PrimaryContact, PrimaryPosition, PrimaryDelta, PrimaryContactTap, SecondaryContact, SecondaryPosition, MouseWheel };
        }
    }
}
