// Stand-in for the Unity engine's objects: Object, GameObject, Component, MonoBehaviour, Transform.
// Only what the game calls; the host's side is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object equals null, as in Unity.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Both Instantiate overloads cast to GameObject, so passing a Component throws
        /// InvalidCastException here, while Unity clones the component's whole GameObject and
        /// returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            return source.Copy(source.transform.position, source.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ((GameObject)original).Copy(position, rotation);
        }

        /// <summary>
        /// Only a GameObject can be destroyed here; a Component throws on the cast, whereas Unity's
        /// Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, dying;

        public bool activeSelf { get; private set; }
        public Transform transform { get { return GetComponent<Transform>(); } }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf) Wake(component);
            return component;
        }

        static void Wake(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                Engine.Send(component, "Awake");
            }
            Engine.Send(component, "OnEnable");
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var component in components.ToArray())
            {
                if (value) Wake(component);
                else Engine.Send(component, "OnDisable");
            }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }

        // Instantiate: copies of the components with their field values, placed, then woken.
        internal GameObject Copy(Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(name) { activeSelf = false };
            copy.components.Clear();
            foreach (var component in components) copy.Attach(component.Clone());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(value.y, value.x) * 180 / Math.PI)); }
        }

        /// <summary>
        /// No scale or parent is applied here, unlike Unity's TransformPoint, which also uses the
        /// transform's scale and its parents.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
}
