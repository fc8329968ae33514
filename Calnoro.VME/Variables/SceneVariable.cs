using Calnoro.VME.ScriptableObjects;
using UnityEngine;

namespace Calnoro.VME.Variables
{
    [CreateAssetMenu]
    public class SceneVariable : ScriptableObject
    {
        public VmeScene Value;
    }
}
