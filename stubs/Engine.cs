// The host's part of the UnityEngine stand-in: it loads the scenes that the example registers,
// wakes their objects, copies prefabs, and steps the frames: Start, Update, coroutines,
// LateUpdate, then trigger messages. Also UnityEngine.SceneManagement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<IEnumerator> Coroutines = new List<IEnumerator>();
        static readonly HashSet<(Collider, Collider)> Overlaps = new HashSet<(Collider, Collider)>();
        static int _scenes;
        internal static Scene Active;
        internal static bool Building;
        internal static string Pending;

        public static void Frame(float deltaTime)
        {
            if (Pending != null)
                Load();

            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var components = Components();
            foreach (var component in components.Where(c => !c._started))
            {
                component._started = true;
                component.Send("Start");
            }

            components.ForEach(c => c.Send("Update"));
            foreach (var routine in Coroutines.ToList())
            {
                if (Coroutines.Contains(routine) && !routine.MoveNext())
                    Coroutines.Remove(routine);
            }

            components.ForEach(c => c.Send("LateUpdate"));
            // This stub sends trigger messages after LateUpdate and only between box colliders;
            // Unity sends them from its physics step, before Update, and needs a Rigidbody on one
            // side.
            Triggers();
        }

        // The editor's scene view: every component draws its gizmos.
        public static void DrawGizmos() => Components().ForEach(c => c.Send("OnDrawGizmos"));

        internal static List<Component> Components() => Objects.SelectMany(o => o._components).ToList();

        static void Load()
        {
            var components = Components();
            foreach (var component in components)
            {
                component.Send("OnDisable");
                component.Send("OnDestroy");
            }

            components.ForEach(c => c._destroyed = c.gameObject._destroyed = true);

            Objects.Clear();
            Coroutines.Clear();
            Overlaps.Clear();
            Active = new Scene(Pending, ++_scenes);
            Building = true;
            Scenes[Pending]();
            Building = false;
            Pending = null;
            // Execution order sorts only Awake and OnEnable here; Unity applies it to Start,
            // Update and LateUpdate as well.
            foreach (var component in Components().OrderBy(c => c.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0))
                Wake(component);
        }

        static void Wake(Component component)
        {
            component.Send("Awake");
            component.Send("OnEnable");
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            var copy = (GameObject)original.Copy(copies);
            copy._components = original._components.Select(c => (Component)c.Copy(copies)).ToList();
            foreach (var target in copies.Values)
            {
                foreach (var (field, value) in Fields(target))
                {
                    if (value != null && copies.TryGetValue(value, out var inCopy))
                        field.SetValue(target, inCopy);
                    else if (value is UnityEventBase unityEvent)
                        field.SetValue(target, unityEvent.Copy(copies));
                }
            }

            copy.name += "(Clone)";
            copy.scene = Active;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Objects.Add(copy);
            copy._components.ForEach(Wake);
            return copy;
        }

        // As Unity's serializer, leaves no UnityEvent field null.
        internal static void Serialize(Component component)
        {
            foreach (var (field, value) in Fields(component))
            {
                if (value == null && typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
        }

        static IEnumerable<(FieldInfo, object)> Fields(object target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return (field, field.GetValue(target));
            }
        }

        static void Triggers()
        {
            var colliders = Object.FindObjectsOfType<BoxCollider>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (var other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    var touching = trigger.Overlaps(other);
                    if (touching == Overlaps.Contains((trigger, other)))
                        continue;

                    if (touching)
                        Overlaps.Add((trigger, other));
                    else
                        Overlaps.Remove((trigger, other));
                    // Only the trigger's object is told here; Unity also tells the other
                    // collider's object.
                    trigger.gameObject._components.ForEach(c => c.Send(touching ? "OnTriggerEnter" : "OnTriggerExit", other));
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public readonly record struct Scene(string name, int handle);

    public static class SceneManager
    {
        // As in Unity, the scene is swapped at the start of the next frame.
        public static void LoadScene(string sceneName) => Engine.Pending = sceneName;
    }
}
