// A plain stand-in for the Unity engine: box colliders, the character controller, rigidbodies,
// raycasts and an orthographic camera. Every collider is an axis-aligned box centred on its object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        internal HashSet<Collider> touching = new HashSet<Collider>();

        internal float Min(int axis) { return transform.position[axis] - size[axis] / 2; }
        internal float Max(int axis) { return transform.position[axis] + size[axis] / 2; }

        internal bool Live { get { return enabled && gameObject.active && !gameObject.destroyed; } }

        // Overlap on the given axes; skip = -1 checks all three.
        internal bool Overlaps(Collider other, int skip = -1)
        {
            for (int axis = 0; axis < 3; axis++)
                if (axis != skip && (Min(axis) >= other.Max(axis) - Physics.Skin || Max(axis) <= other.Min(axis) + Physics.Skin))
                    return false;
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        // Moves along x, then y, stopping at solid colliders; reports each one touched.
        public void Move(Vector3 motion)
        {
            isGrounded = false;
            List<Collider> hits = new List<Collider>(), solids = Physics.Solids();
            // Only x and y are moved and motion.z is ignored, while Unity's
            // CharacterController.Move moves along all three axes.
            for (int axis = 0; axis < 2; axis++)
            {
                float step = motion[axis], dir = Math.Sign(step);
                if (step == 0) continue;
                List<Collider> blockers = new List<Collider>();
                foreach (Collider other in solids)
                {
                    if (other == this || !Overlaps(other, axis)) continue;
                    // How far this box can go along the axis before it meets the other one.
                    float gap = dir > 0 ? other.Min(axis) - Max(axis) : other.Max(axis) - Min(axis);
                    if (gap * dir < -Physics.Skin || gap * dir > step * dir) continue;
                    if (gap * dir < step * dir - Physics.Skin) blockers.Clear();
                    step = dir > 0 ? Math.Min(step, gap) : Math.Max(step, gap);
                    blockers.Add(other);
                }
                Vector3 p = transform.position;
                p[axis] += step;
                transform.position = p;
                hits.AddRange(blockers);
                if (axis == 1 && motion.y < 0 && blockers.Count > 0) isGrounded = true;
            }
            Physics.Triggers(this);
            foreach (Collider hit in hits)
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = hit }, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Mass 1, force over one fixed step.
        public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        /// <summary>
        /// Unity's Ray normalizes its direction; this stub keeps the direction as given.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        internal const float Skin = 0.0001f;

        internal static List<Collider> All()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject o in Engine.objects)
                foreach (Component c in o.components)
                    if (c is Collider && ((Collider)c).Live) all.Add((Collider)c);
            return all;
        }

        internal static List<Collider> Solids() { return All().FindAll(c => !c.isTrigger); }

        // Calls OnTriggerEnter on each trigger the mover has just entered.
        internal static void Triggers(Collider mover)
        {
            foreach (Collider trigger in All())
            {
                if (!trigger.isTrigger || trigger == mover) continue;
                if (!mover.Overlaps(trigger)) { mover.touching.Remove(trigger); continue; }
                if (mover.touching.Add(trigger))
                    trigger.gameObject.SendMessage("OnTriggerEnter", mover, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Moves each rigidbody by its velocity; OnCollisionEnter on touching a solid collider.
        internal static void Step()
        {
            // Unlike a Unity rigidbody, no gravity is applied here, and a body that overlaps a
            // solid is not pushed back out; the overlap only sends OnCollisionEnter.
            List<Collider> solids = Solids();
            foreach (GameObject o in Engine.objects.ToArray())
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body == null || !o.active || o.destroyed) continue;
                o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
                Collider own = o.collider;
                if (own == null || !own.Live) continue;
                foreach (Collider other in solids)
                {
                    if (other == own || !other.Live) continue;
                    if (!own.Overlaps(other)) { own.touching.Remove(other); continue; }
                    if (own.touching.Add(other))
                        o.SendMessage("OnCollisionEnter", new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
                }
                Triggers(own);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            return Raycast(ray.origin, ray.direction, out hit);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, distance);
        }

        // The nearest enabled collider on the mask's layers; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in All())
            {
                // With the default mask of -1 every layer is tested, including layer 2, which
                // Unity's default raycast mask leaves out.
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float min = c.Min(axis), max = c.Max(axis);
                    if (origin[axis] <= min || origin[axis] >= max) inside = false;
                    if (direction[axis] == 0)
                    {
                        if (origin[axis] < min || origin[axis] > max) far = -1;
                        continue;
                    }
                    // The direction is not normalized, so near, the distance limit and the
                    // reported distance count lengths of direction, where Unity's Raycast measures
                    // them in world units.
                    float t1 = (min - origin[axis]) / direction[axis], t2 = (max - origin[axis]) / direction[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near > distance || near >= hit.distance) continue;
                hit = new RaycastHit { distance = near, collider = c, point = origin + direction * near };
            }
            return hit.collider != null;
        }
    }

    // Orthographic, looking along +z; orthographicSize is half the height it shows.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 origin = transform.position;
            origin.x += (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect;
            origin.y += (position.y / Screen.height - 0.5f) * 2 * orthographicSize;
            return new Ray(origin, Vector3.forward);
        }
    }
}
