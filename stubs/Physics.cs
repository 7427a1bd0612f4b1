// Stand-in for Unity's physics (BoxCollider, Physics.Raycast, Collision): not Unity's code. A box is
// axis-aligned and sits on its object's position; Engine.cs sends OnCollisionEnter.
namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 min { get { return transform.position - size / 2; } }
        internal Vector3 max { get { return transform.position + size / 2; } }

        internal bool Overlaps(BoxCollider other)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= other.max[i] || other.min[i] >= max[i]) return false;
            return true;
        }

        internal bool Holds(Vector3 point)
        {
            for (int i = 0; i < 3; i++)
                if (point[i] < min[i] || point[i] > max[i]) return false;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        // The nearest active collider along the ray within maxDistance, skipping those that hold the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            var d = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.Holds(origin)) continue;
                float enter = 0, exit = nearest;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (d[i] == 0)
                    {
                        if (origin[i] < box.min[i] || origin[i] > box.max[i]) exit = -1;
                        continue;
                    }
                    float t1 = (box.min[i] - origin[i]) / d[i], t2 = (box.max[i] - origin[i]) / d[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter > exit) continue;
                nearest = enter;
                found = true;
                hitInfo = new RaycastHit { collider = box };
            }
            return found;
        }
    }
}
