// Stand-in for the Unity engine, not Unity itself: box colliders with trigger messages, falling bodies, ray casts and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // the world box around the scaled, turned collider
        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
                (min, max) = (Vector3.Min(min, corner), Vector3.Max(max, corner));
            }
            return (min, max);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        // a push of one physics step (0.02 s) on a body of mass 1
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static (BoxCollider collider, Vector3 min, Vector3 max)[] Boxes() =>
            Engine.Active().SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).Select(c => { var (min, max) = c.Bounds(); return (c, min, max); }).ToArray();

        // bodies fall, then pairs that begin or stop overlapping are told so
        internal static void Step()
        {
            foreach (var body in Engine.Active().SelectMany(o => o.GetComponents<Rigidbody>()).Where(b => !b.isKinematic))
            {
                // Bodies only fall and never collide here, so they pass through other colliders,
                // unlike Unity, which stops them.
                body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            // Every overlap of two boxes counts as a trigger contact here, with or without a
            // rigidbody. The boxes are world-axis boxes around the turned colliders, so turned
            // colliders overlap sooner than in Unity, which uses their true shape and sends
            // trigger messages only for trigger colliders.
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (Enumerable.Range(0, 3).All(k => boxes[i].min[k] < boxes[j].max[k] - 1e-3f && boxes[j].min[k] < boxes[i].max[k] - 1e-3f))
                        now.Add((boxes[i].collider, boxes[j].collider));
            foreach (var pair in now.Except(contacts))
                Tell(pair, "OnTriggerEnter");
            foreach (var pair in contacts.Except(now))
                Tell(pair, "OnTriggerExit");
            contacts = now;
        }

        static void Tell((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (var behaviour in self.GetComponents<MonoBehaviour>().Where(Engine.Live))
                    Engine.Send(behaviour, message, other);
        }

        // the nearest collider on the ray
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (var (collider, min, max) in Boxes())
            {
                // A ray that starts inside a box hits it at distance 0 here, unlike Unity, which
                // ignores colliders that contain the ray's origin.
                float near = 0, far = float.MaxValue;
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    float a = (min[k] - ray.origin[k]) / ray.direction[k], b = (max[k] - ray.origin[k]) / ray.direction[k];
                    (near, far) = (Math.Max(near, Math.Min(a, b)), Math.Min(far, Math.Max(a, b)));
                }
                if (near <= far && near < hit.distance)
                    hit = new RaycastHit { collider = collider, distance = near };
            }
            return hit.collider != null;
        }
    }

    // a phone screen in portrait
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float TanX => TanY * pixelWidth / pixelHeight;
        float TanY => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, transform.rotation * new Vector3((position.x / pixelWidth * 2 - 1) * TanX, (position.y / pixelHeight * 2 - 1) * TanY, 1));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / p.z / TanX + 1) / 2 * pixelWidth, (p.y / p.z / TanY + 1) / 2 * pixelHeight, p.z);
        }
    }
}
