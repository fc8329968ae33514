using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Calnoro.VME._Unsorted
{
    public static class Utils
    {
        /// <summary>
        /// Finds the first live object of a type that belongs to the given scene.
        /// </summary>
        public static T FindObjectOfTypeInScene<T>(Scene scene) where T : Component
        {
            return FindObjectsOfTypeInScene<T>(scene).FirstOrDefault();
        }

        /// <summary>
        /// Finds all live objects of a type that belong to the given scene.
        /// </summary>
        public static T[] FindObjectsOfTypeInScene<T>(Scene scene) where T : Component
        {
            return Object.FindObjectsOfType<T>().Where(o => o.gameObject.scene == scene).ToArray();
        }

        /// <summary>
        /// Finds the first game object with a tag that belongs to the given scene.
        /// </summary>
        public static GameObject FindGameObjectWithTagInScene(Scene scene, string tag)
        {
            return FindObjectsOfTypeInScene<Transform>(scene).Select(t => t.gameObject).FirstOrDefault(o => o.tag == tag);
        }
    }
}
