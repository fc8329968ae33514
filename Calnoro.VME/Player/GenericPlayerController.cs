/*
 * Abstract player-movement contract: subclasses path to a point with MoveTo, teleport with WarpTo,
 * and raise OnRotationUpdated.
 */
using System;
using UnityEngine;

namespace Calnoro.VME.Player
{
    public abstract class GenericPlayerController : MonoBehaviour
    {
        public abstract event Action<Quaternion> OnRotationUpdated;
        public abstract void MoveTo(Vector3 target);
        public abstract void WarpTo(Transform target);
        public abstract void WarpTo(Vector3 target, Quaternion rotation);
    }
}
