// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with Unity's "destroyed equals null", components found by type or class name, and
// message methods called by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        /// <summary>
        /// Only reference identity counts, so a destroyed object's Equals(null) is false here,
        /// unlike Unity, where Equals gives the same answer as == and a destroyed object equals
        /// null.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o) => Destroy(o, 0);
        public static void Destroy(Object o, float t)
        {
            if (o is null || o.destroyed) return;
            Engine.destroyQueue.Add((o, Time.time + t));
        }

        public static Object Instantiate(Object original) => Instantiate(original, default, default, false);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, true);
        static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = Engine.Clone(go, null, map);
            clone.name = go.name + "(Clone)";
            if (place) { clone.transform.position = position; clone.transform.rotation = rotation; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) Engine.CopyFields(c, (Component)pair.Value, map);
            foreach (var c in map.Values.OfType<Component>()) Engine.Awaken(c);
            return original is GameObject ? clone : (Object)map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, prefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf_ && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf_ = value;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Awaken(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(Engine.FindType(className));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(string className) =>
            components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == className);
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c) return c;
            foreach (var t in transform.children)
                if ((c = t.gameObject.GetComponentInChildren(type))) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined simply matches nothing and gives null in this stub, unlike
        /// Unity, which throws for an undefined tag; FindGameObjectsWithTag likewise gives an empty
        /// array instead.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Light light => GetComponent<Light>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        /// <summary>Engine components start their own work here (play on awake, say).</summary>
        internal virtual void OnAwake() { }
        /// <summary>Engine components copy their inner state when their object is cloned.</summary>
        internal virtual void CopyFrom(Component original) { }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponent(string className) => go.GetComponent(className);
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();

        public AudioSource audio => go.audio;
        public Collider collider => go.collider;
        public Rigidbody rigidbody => go.rigidbody;
        public Renderer renderer => go.renderer;
        public Light light => go.light;
        public ParticleEmitter particleEmitter => go.particleEmitter;
        public ParticleSystem particleSystem => go.particleSystem;
        public Animation animation => go.animation;
        public Camera camera => go.camera;
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get => enabled_;
            set { if (enabled_ != value) { enabled_ = value; OnEnabledChanged(); } }
        }
        internal virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Quaternion localRotation_ = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get => localRotation_; set => localRotation_ = value.Normalized(); }

        public Transform parent
        {
            get => parent_;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parent_?.children.Remove(this);
                parent_ = value;
                value?.children.Add(this);
                // Only world position and rotation are restored after the move; localScale is left
                // as it was, so a scaled parent changes the child's lossyScale, whereas Unity's
                // parent setter also keeps the world scale.
                position = p; rotation = r;
            }
        }
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int i) => children[i];
        public void DetachChildren() { foreach (var c in children.ToList()) c.parent = null; }

        public Vector3 position
        {
            get => parent_ is null ? localPosition : parent_.TransformPoint(localPosition);
            set => localPosition = parent_ is null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ is null ? localRotation_ : (parent_.rotation * localRotation_).Normalized();
            set => localRotation = parent_ is null ? value : Quaternion.Inverse(parent_.rotation) * value.Normalized();
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent_ is null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localRotation_ * Vector3.Scale(localScale, p) + localPosition;
            return parent_ is null ? local : parent_.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var inParent = parent_ is null ? p : parent_.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation_) * (inParent - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = localRotation_ * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void Translate(Vector3 v, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * v : v;
        public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position, Vector3.up);
        public void LookAt(Transform target) => LookAt(target.position);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public static class Debug
    {
        public static void Log(object message) => Engine.log.Add(message?.ToString() ?? "Null");
    }
}
