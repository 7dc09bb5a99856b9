// Stand-in for the Unity engine, not the engine itself: plain rigidbodies (no gravity, no solver),
// sphere colliders with their trigger and collision messages, raycasts and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only two members, numbered 0 and 1; Unity's enum has per-axis freeze flags and gives
    /// FreezeAll another value.
    /// </summary>
    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        // Unity's default force mode: the force acts over the next fixed step.
        public void AddForce(Vector3 force) { this.force += force; }

        internal void Step()
        {
            if (constraints == RigidbodyConstraints.FreezeAll) velocity = Vector3.zero;
            else velocity += force / mass * Time.fixedDeltaTime;
            force = Vector3.zero;
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<Tuple<SphereCollider, SphereCollider>> contacts = new HashSet<Tuple<SphereCollider, SphereCollider>>();

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -1); }

        // The nearest collider on the ray, triggers included; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            // layerMask is ignored and only sphere colliders are tested; Unity's Raycast skips
            // colliders on layers outside the mask.
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            foreach (SphereCollider c in Colliders())
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, dir), r2 = c.radius * c.radius, miss2 = toCentre.sqrMagnitude - along * along;
                if (toCentre.sqrMagnitude <= r2 || miss2 > r2) continue;
                float t = along - (float)Math.Sqrt(r2 - miss2);
                if (t < 0 || t > distance || (hit.collider && t >= hit.distance)) continue;
                hit = new RaycastHit { collider = c, distance = t, point = origin + dir * t };
            }
            return hit.collider;
        }

        static SphereCollider[] Colliders() { return Engine.scene.SelectMany(o => o.components.OfType<SphereCollider>()).ToArray(); }

        // One fixed step: bodies move, then pairs that start or stop overlapping get their messages.
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.scene.SelectMany(o => o.components.OfType<Rigidbody>()).ToArray()) body.Step();
            SphereCollider[] colliders = Colliders();
            bool[] hasBody = colliders.Select(c => (bool)c.rigidbody).ToArray();
            var now = new HashSet<Tuple<SphereCollider, SphereCollider>>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (hasBody[i] || hasBody[j])
                        && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        now.Add(Tuple.Create(a, b));
                }
            // Only the Enter messages and OnTriggerExit go out; Unity also sends OnCollisionExit
            // and the Stay messages.
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToArray())
            {
                if (pair.Item1.isTrigger || pair.Item2.isTrigger)
                {
                    Engine.SendTo(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
                    Engine.SendTo(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
                }
                else
                {
                    Engine.SendTo(pair.Item1.gameObject, "OnCollisionEnter", new Collision { gameObject = pair.Item2.gameObject });
                    Engine.SendTo(pair.Item2.gameObject, "OnCollisionEnter", new Collision { gameObject = pair.Item1.gameObject });
                }
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray())
            {
                Engine.SendTo(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
                Engine.SendTo(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
            }
            contacts = now;
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>
        /// Fixed at 1280 by 720 here; Unity's give the camera's real size in pixels.
        /// </summary>
        public int pixelWidth { get { return 1280; } }
        public int pixelHeight { get { return 720; } }

        public static Camera main
        {
            get { return Engine.scene.Where(o => o.tag == "MainCamera" && !o.destroyed).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c); }
        }

        // Half the view's size at distance 1 (or, orthographic, at any distance).
        Vector2 HalfView()
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector2(h * pixelWidth / pixelHeight, h);
        }

        // A screen point as a point in the camera's space, at depth z.
        Vector3 Local(Vector3 screen, float z)
        {
            Vector2 half = HalfView();
            float scale = orthographic ? 1 : z;
            return new Vector3((screen.x / pixelWidth * 2 - 1) * half.x * scale, (screen.y / pixelHeight * 2 - 1) * half.y * scale, z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic) return new Ray(transform.TransformPoint(Local(position, 0)), transform.forward);
            return new Ray(transform.position, transform.TransformDirection(Local(position, 1)));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.TransformPoint(Local(position, position.z)); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector2 half = HalfView();
            float scale = orthographic ? 1 : local.z;
            return new Vector3((local.x / (half.x * scale) + 1) / 2, (local.y / (half.y * scale) + 1) / 2, local.z);
        }
    }
}
