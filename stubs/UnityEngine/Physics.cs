// Stand-in for the Unity engine: colliders as world boxes, ray casts against them, rigidbodies
// that integrate velocity and gravity (no collision response), and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
        /// <summary>The local box the collider covers, before its transform.</summary>
        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                var b = LocalBox;
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                for (int i = 0; i < 8; i++)
                {
                    var p = transform.TransformPoint(b.center + Vector3.Scale(b.extents,
                        new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
                    lo = Vector3.Min(lo, p); hi = Vector3.Max(hi, p);
                }
                return new Bounds((lo + hi) / 2, hi - lo);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public Vector3 extents { get => size / 2; set => size = value * 2; }
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    /// <summary>
    /// No mesh is read: the collider covers the base unit box around its object, while Unity uses
    /// the assigned mesh's shape.
    /// </summary>
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        /// <summary>
        /// The controller is treated as a box of width radius * 2 and the full height, while Unity
        /// shapes it as a capsule with rounded ends.
        /// </summary>
        internal override Bounds LocalBox => new Bounds(center, new Vector3(radius * 2, height, radius * 2));
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity, centerOfMass;
        public bool isKinematic, useGravity = true, freezeRotation;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
        bool sleeping;
        Vector3 force;

        public void AddForce(Vector3 f) { sleeping = false; force += f; }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; }
        public void WakeUp() => sleeping = false;

        internal void Integrate(float dt)
        {
            if (isKinematic || sleeping) { force = Vector3.zero; return; }
            velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Collision(Collider c) { collider = c; }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Vector3 moveDirection { get; internal set; }
        public ControllerColliderHit(CharacterController controller, Collider collider, Vector3 moveDirection)
        {
            this.controller = controller; this.collider = collider; this.moveDirection = moveDirection;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        public const int IgnoreRaycastLayer = 2;

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            // The pair is stored in the order given, so (a, b) and (b, a) are separate entries and
            // removing one leaves the other, while Unity treats the two colliders as an unordered
            // pair.
            if (ignore) ignored.Add((a, b)); else ignored.Remove((a, b));
        }

        /// <summary>The nearest enabled collider the ray meets within distance; one that holds the origin is not hit, as in Unity.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
        {
            hit = default;
            float best = distance;
            foreach (var g in Engine.Live().Where(g => g.layer != IgnoreRaycastLayer))
                foreach (var c in g.components.OfType<Collider>())
                {
                    if (!c.enabled || c.destroyed) continue;
                    var b = c.bounds;
                    if (b.Contains(ray.origin)) continue;
                    float d = b.IntersectRay(ray);
                    if (d >= 0 && d <= best)
                    {
                        best = d;
                        hit = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                    }
                }
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity) =>
            Raycast(new Ray(origin, direction), out hit, distance);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, depth;
        public DepthTextureMode depthTextureMode;

        public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");
        public static Camera mainCamera => main;
        public static Camera[] allCameras =>
            Engine.Live().SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled && !c.destroyed).ToArray();

        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * tan * aspect, (p.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var ray = ScreenPointToRay(p);
            return ray.origin + ray.direction * (p.z / Vector3.Dot(ray.direction, transform.forward));
        }

        /// <summary>Camera space looks down -z, as in Unity.</summary>
        public Matrix4x4 cameraToWorldMatrix => Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1, 1, -1));
    }
}
