/*
 * Inherits all touch handling from InputController unchanged, for CinematicController to require.
 */
using UnityEngine;

namespace Calnoro.VME.Player
{
    [DefaultExecutionOrder(-2)]
    public class CinematicInputController : InputController
    {
    }
}
