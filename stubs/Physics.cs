// Stand-in for UnityEngine's physics: box colliders without rotation, raycasts and trigger overlaps.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal (Vector3 Min, Vector3 Max) Bounds
        {
            get
            {
                var scale = transform.localScale;
                var half = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
                var middle = transform.position + center;
                return (middle - half, middle + half);
            }
        }

        internal bool Overlaps(BoxCollider other)
        {
            var (min, max) = Bounds;
            var (otherMin, otherMax) = other.Bounds;
            for (var axis = 0; axis < 3; axis++)
            {
                if (min[axis] > otherMax[axis] || otherMin[axis] > max[axis])
                    return false;
            }

            return true;
        }
    }

    public static class Physics
    {
        // The nearest box in front of the ray; as the project sets it, triggers are not hit,
        // and as in Unity, neither is a collider that holds the ray's origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var nearest = float.MaxValue;
            // Only BoxColliders are searched in this stub, so a ray passes through any other
            // collider; Unity's Raycast tests every collider in the scene.
            foreach (var collider in Object.FindObjectsOfType<BoxCollider>())
            {
                var (min, max) = collider.Bounds;
                float enter = 0, exit = float.MaxValue;
                for (var axis = 0; axis < 3; axis++)
                {
                    var toMin = (min[axis] - ray.origin[axis]) / ray.direction[axis];
                    var toMax = (max[axis] - ray.origin[axis]) / ray.direction[axis];
                    enter = Math.Max(enter, Math.Min(toMin, toMax));
                    exit = Math.Min(exit, Math.Max(toMin, toMax));
                }

                if (!collider.isTrigger && enter > 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit(ray.origin + ray.direction * enter, collider);
                }
            }

            return hitInfo.collider != null;
        }
    }
}
