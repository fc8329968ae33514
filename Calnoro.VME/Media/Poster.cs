/*
 * Declares a MonoBehaviour, Poster, whose Start and Update methods have empty bodies.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace Calnoro.VME.Media
{
    public class Poster : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
