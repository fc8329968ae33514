/*
 * Declares a Player MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.AI;

namespace Calnoro.VME.Player
{
    public class Player : MonoBehaviour
    {
    }
}
