// Stand-in for the Unity engine: sphere colliders, trigger contacts, ray casts and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
    }

    public static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        static List<SphereCollider> Active()
        {
            List<SphereCollider> colliders = new List<SphereCollider>();
            foreach (GameObject gameObject in Player.objects)
                if (Player.Live(gameObject) && gameObject.GetComponent<SphereCollider>() is SphereCollider collider)
                    colliders.Add(collider);
            return colliders;
        }

        /// <summary>
        /// Two active colliders that start to overlap each get OnTriggerEnter with the other; a
        /// pair that stopped overlapping fires again when it overlaps anew.
        /// </summary>
        internal static void Step()
        {
            // Any two overlapping sphere colliders fire here, with no trigger check, where Unity
            // needs a rigidbody on one of them and a collider set as trigger.
            List<SphereCollider> colliders = Active();
            Vector3[] positions = colliders.ConvertAll(collider => collider.transform.position).ToArray();
            float[] radii = colliders.ConvertAll(collider => collider.worldRadius).ToArray();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(positions[i], positions[j]) >= radii[i] + radii[j])
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (Component script in a.gameObject.components.ToArray())
                        Player.Call(script, "OnTriggerEnter", b);
                    foreach (Component script in b.gameObject.components.ToArray())
                        Player.Call(script, "OnTriggerEnter", a);
                }
            touching = now;
        }

        /// <summary>
        /// Hits the nearest active collider that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (SphereCollider collider in Active())
            {
                Vector3 offset = ray.origin - collider.transform.position;
                float b = Vector3.Dot(offset, ray.direction);
                float discriminant = b * b - Vector3.Dot(offset, offset) + collider.worldRadius * collider.worldRadius;
                if (discriminant < 0)
                    continue;
                float distance = -b - (float)Math.Sqrt(discriminant);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// A perspective view of a screen of pixelWidth by pixelHeight; nothing is drawn.
    /// </summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;
        /// <summary>
        /// A fixed 800 by 600 screen, where Unity takes the size of the screen or target being
        /// rendered.
        /// </summary>
        public int pixelWidth = 800;
        public int pixelHeight = 600;
        static List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            cameras.Add(this);
        }

        /// <summary>
        /// The first active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(camera => camera.gameObject.destroyed);
                return cameras.Find(camera => camera.tag == "MainCamera" && camera.gameObject.activeInHierarchy);
            }
        }

        float tangent
        {
            get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
        }

        float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 direction = new Vector3((2 * position.x / pixelWidth - 1) * tangent * aspect, (2 * position.y / pixelHeight - 1) * tangent, 1);
            // The ray starts at the camera's position, where Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (local.z * tangent * aspect) + 1) * pixelWidth / 2, (local.y / (local.z * tangent) + 1) * pixelHeight / 2, local.z);
        }
    }
}
