// Stand-ins for the Unity modules and packages that the project calls: navigation, Timeline's
// director, uGUI's raycaster, the EventSystem and Addressables.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.AI
{
    // The museum's floor is one flat NavMesh: the agent walks straight toward its destination
    // at a fixed speed and keeps its height.
    public class NavMeshAgent : MonoBehaviour
    {
        const float Speed = 3.5f;
        public bool isStopped;
        Vector3? _destination;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            _destination = null;
            return true;
        }

        void Update()
        {
            velocity = Vector3.zero;
            if (isStopped || _destination == null)
                return;

            var way = _destination.Value - transform.position;
            way.y = 0;
            if (way.magnitude <= Speed * Time.deltaTime)
            {
                transform.position += way;
                _destination = null;
                return;
            }

            velocity = way.normalized * Speed;
            transform.position += velocity * Time.deltaTime;
        }
    }
}

namespace UnityEngine.Playables
{
    // A timeline of `duration` seconds that plays from its first frame.
    public class PlayableDirector : MonoBehaviour
    {
        public double time;
        public double duration;
        bool _playing;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> stopped;

        void Start()
        {
            _playing = true;
            played?.Invoke(this);
        }

        void Update()
        {
            if (!_playing)
                return;

            time += Time.deltaTime;
            if (time < duration)
                return;

            _playing = false;
            stopped?.Invoke(this);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour;

    public class PointerEventData(EventSystem eventSystem)
    {
        public Vector2 position;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    // A canvas whose graphics cover the screen rectangle from min to max.
    public class GraphicRaycaster : MonoBehaviour
    {
        public Vector2 min;
        public Vector2 max;

        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var at = eventData.position;
            if (at.x >= min.x && at.x <= max.x && at.y >= min.y && at.y <= max.y)
                resultAppendList.Add(new RaycastResult { gameObject = gameObject });
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public class AssetReference;
}
