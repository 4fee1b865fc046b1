// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, written for this project. The life cycle itself lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other)
        {
            if (other == null)
                return destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public static Object Instantiate(Object original) => Engine.Copy(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Copy(original);
        public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);
        internal Object CloneRaw() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        internal bool dying;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (inScene)
                Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || dying || !active)
                    return false;
                Transform p = transform.parentT;
                return (object)p == null ? !prefab : p.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m)
                Engine.Sync(m, false);
            return c;
        }

        /// <summary>
        /// A tag that is not defined just gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.ActiveObjects().Where(go => go.tag == tag).ToArray();
        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;

        // A component is named after its GameObject, as in Unity.
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour m)
                    Engine.Sync(m, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnabled;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
    }

    // Translation-only nesting: a parent's rotation is not inherited, and local and world angles are one value.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Transform parent { get => parentT; set => Engine.SetParent(this, value); }

        public Vector3 position
        {
            get => (object)parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = (object)parentT == null ? value : value - parentT.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Yaw 0 looks along +z and yaw 90 along +x; a positive pitch looks down.
        public Vector3 forward
        {
            get
            {
                double p = eulerAngles.x * Math.PI / 180.0;
                double y = eulerAngles.y * Math.PI / 180.0;
                return new Vector3((float)(Math.Cos(p) * Math.Sin(y)), (float)-Math.Sin(p), (float)(Math.Cos(p) * Math.Cos(y)));
            }
        }

        public void LookAt(Transform target)
        {
            if (target == null)
            {
                return;
            }
            Vector3 d = target.position - position;
            double yaw = Math.Atan2(d.x, d.z) * 180.0 / Math.PI;
            double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180.0 / Math.PI;
            eulerAngles = new Vector3(Wrap(pitch), Wrap(yaw), 0f);
        }

        // Angles read back in [0, 360), as Unity reports them.
        private static float Wrap(double angle) => (float)(angle < 0 ? angle + 360.0 : angle + 0.0);
    }
}
