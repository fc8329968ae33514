// Stand-in for the rest of UnityEngine that the project calls: camera, time, screen, console,
// gizmos, and the script attributes, which only the editor and serializer read but for
// DefaultExecutionOrder.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : MonoBehaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        // A perspective camera of 60 degrees' vertical field of view.
        public Ray ScreenPointToRay(Vector2 position)
        {
            var height = MathF.Tan(MathF.PI / 6);
            var width = height * Screen.width / Screen.height;
            var direction = new Vector3((2 * position.x / Screen.width - 1) * width, (2 * position.y / Screen.height - 1) * height, 1);
            return new Ray(transform.position, transform.rotation * direction.normalized);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Application
    {
        /// <summary>
        /// This stub always returns true, unlike Unity, which returns false in edit mode.
        /// </summary>
        public static bool isPlaying => true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// This stub prints a line to the console instead of drawing; Unity draws the ray in the
        /// Scene view.
        /// </summary>
        public static void DrawRay(Vector3 from, Vector3 direction) => Console.WriteLine($"Gizmos: ray from {from} along {direction} in {color}");
    }

    public class SerializeField : Attribute;

    public class TooltipAttribute(string tooltip) : Attribute;

    public class TextAreaAttribute(int minLines, int maxLines) : Attribute;

    public class CreateAssetMenuAttribute : Attribute;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent(Type requiredComponent) : Attribute;

    public class AddComponentMenu(string menuName) : Attribute;

    public class ExecuteInEditMode : Attribute;

    public class DefaultExecutionOrder(int order) : Attribute
    {
        public int order { get; } = order;
    }
}
