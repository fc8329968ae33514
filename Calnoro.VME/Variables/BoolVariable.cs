using UnityEngine;

namespace Calnoro.VME.Variables
{
    [CreateAssetMenu]
    public class BoolVariable : ScriptableObject
    {
        public bool Value;
    }
}
