// Stand-in for the game engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only the members that src/ calls, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so AddComponent adds no required component, as Unity would.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public enum Space { World, Self }

    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get => ownName; set => ownName = value; }

        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object o) => StandIn.destroyLater.Add(o);
        /// <summary>
        /// Marks the root of whatever object is passed. Unity applies DontDestroyOnLoad only to
        /// root objects and their components, and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;
        public static GameObject Instantiate(GameObject original)
        {
            var copy = StandIn.Copy(original, null);
            copy.name = original.name + "(Clone)";
            StandIn.Wake(copy, true);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            StandIn.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                StandIn.Wake(this, value);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            StandIn.WakeOne(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component[] GetComponentsInChildren(Type type) =>
            StandIn.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        /// <summary>
        /// Matches the whole name only, whereas Unity's Find also takes a path with slashes such as
        /// "Canvas/Score80".
        /// </summary>
        public static GameObject Find(string name) =>
            StandIn.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        internal bool awoken, enabledNow, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component CopyTo(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            c.awoken = c.enabledNow = c.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => StandIn.StartRoutine(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)StandIn.Call(this, methodName));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StandIn.routines.Add(new StandIn.Routine { owner = this, invoke = methodName, until = Time.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => StandIn.routines.RemoveAll(r => r.owner == this && r.invoke == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local, euler;

        public Vector3 position
        {
            // Adds only the parent's position, ignoring the parent's rotation and scale, which
            // Unity applies to the local position.
            get => parentT is null ? local : parentT.position + local;
            set => local = parentT is null ? value : value - parentT.position;
        }
        public Vector3 eulerAngles { get => euler; set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        /// <summary>
        /// Local and world angles are one value here, so a child does not take on its parent's
        /// rotation as it would in Unity.
        /// </summary>
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Quaternion rotation { get => Quaternion.Euler(euler.x, euler.y, euler.z); set => eulerAngles = value.eulerAngles; }

        public Transform parent
        {
            get => parentT;
            set
            {
                var p = position;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
            }
        }
        public Transform root => parentT is null ? this : parentT.root;
        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => eulerAngles = euler + eulers;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        static float Wrap(float a) => (a % 360 + 360) % 360;
    }
}
