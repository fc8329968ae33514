using Calnoro.VME.Interface;
using UnityEngine;

namespace Calnoro.VME.ScriptableObjects
{
    public abstract class ResettableScriptableObject : ScriptableObject, IResettable
    {
        public abstract void Reset();
    }
}
