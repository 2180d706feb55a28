// Stand-in for Unity's physics, as far as the game's scripts call it: every collider is an axis-aligned box,
// a CharacterController is pushed out of the solid boxes it moves into, and a ray meets the nearest solid box
// (triggers are left out, as with the project setting "Queries Hit Triggers" off).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;

        // The shortest push that takes the box out of this one, or zero where they don't overlap.
        internal Vector3 WayOut(Collider box)
        {
            var push = Vector3.zero;
            int axis = -1;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float overlap = Math.Min(box.Max[i], Max[i]) - Math.Max(box.Min[i], Min[i]);
                if (overlap <= 1e-4f) return push;
                if (overlap < least) { least = overlap; axis = i; }
            }
            push[axis] = box.Min[axis] + box.Max[axis] < Min[axis] + Max[axis] ? -least : least;
            return push;
        }
    }

    public class CharacterController : Collider
    {
        readonly HashSet<Collider> inside = new();
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            transform.position += motion;
            isGrounded = false;
            var hits = new List<ControllerColliderHit>();
            foreach (var other in Host.Active<Collider>().Where(c => c != this && !c.isTrigger))
            {
                var push = other.WayOut(this);
                if (push.magnitude == 0) continue;
                transform.position += push;
                isGrounded |= push.y > 0;
                hits.Add(new ControllerColliderHit { collider = other, normal = push.normalized });
            }
            foreach (var hit in hits)
                Host.Send(gameObject, "OnControllerColliderHit", hit);
            foreach (var trigger in Host.Active<Collider>().Where(c => c.isTrigger))
            {
                if (trigger.WayOut(this).magnitude == 0) inside.Remove(trigger);
                else if (inside.Add(trigger)) Host.Send(trigger.gameObject, "OnTriggerEnter", this);
            }
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 normal;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        // The nearest solid box the ray meets within maxDistance, leaving out a box that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction.Normalize();
            foreach (var box in Host.Active<Collider>().Where(c => !c.isTrigger))
            {
                float near = 0, far = maxDistance;
                bool holdsOrigin = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    holdsOrigin &= origin[i] >= box.Min[i] && origin[i] <= box.Max[i];
                    if (Math.Abs(direction[i]) < 1e-6f)
                    {
                        if (origin[i] < box.Min[i] || origin[i] > box.Max[i]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (box.Min[i] - origin[i]) / direction[i], t2 = (box.Max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || holdsOrigin) continue;
                maxDistance = near;
                hitInfo = new RaycastHit { collider = box, point = origin + direction * near };
            }
            return hitInfo.collider != null;
        }
    }
}
