// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour):
// objects live in the scene that UnityStandIn.Host keeps and steps frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityStandIn;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        /// <summary>
        /// Destroying a component destroys its whole game object here, at the end of the frame;
        /// Unity would remove only that component.
        /// </summary>
        public static void Destroy(Object o) => Host.destroyed.Add(Owner(o));

        public static void DontDestroyOnLoad(Object o) => Owner(o).kept = true;

        //copies the object, its components with their field values and its children; references inside the copy point at the copy
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(Owner(original), null, copies);
            copy.name += "(Clone)";
            foreach (Component c in copies.Values.OfType<MonoBehaviour>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                // Awake, OnEnable and Start of the copy wait for the next Host.Frame, whereas
                // Unity runs Awake and OnEnable before Instantiate returns.
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
                copies[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>())
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Matches the exact name among live objects only; Unity's Find also takes a
        /// slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        //host side: the child keeps its local position and rotation
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // There is no scale, so positions combine only the parent's position and rotation,
            // where Unity also applies the parent's scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add((this, Time.time + time, () => Host.Send(this, methodName)));

        public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
    }
}
