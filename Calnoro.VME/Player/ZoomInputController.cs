/*
 * An InputController subclass, required by ZoomController, that adds serialized zoom-in and
 * zoom-out GameEvent fields.
 */
using Calnoro.VME.Events;
using UnityEngine;

namespace Calnoro.VME.Player
{
    [DefaultExecutionOrder(-2)]
    public class ZoomInputController : InputController
    {
        [SerializeField] GameEvent onZoomInEvent;
        [SerializeField] GameEvent onZoomOutEvent;
    }
}
