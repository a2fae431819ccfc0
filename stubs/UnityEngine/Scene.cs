// Stand-in for the Unity engine, which no registry serves and which is not rebuilt: the scene's
// objects, what the serializer does for them, and the player loop, with only what the menu calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool ended => false;

        // As in the engine, an object whose scene has ended compares equal to null and is false.
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.ended; }

        /// <summary>
        /// Returns components in the order their objects were created, an order that Unity does not
        /// promise.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal override bool ended => destroyed;
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Unlike Unity, which calls Awake at once for an active object, this runs no Awake;
        /// PlayerLoop.RunFrame calls it later.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // What the serializer does: a serialized List, array or UnityEvent is never null.
            for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                    {
                        if (field.FieldType.IsArray) field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                        else if (typeof(IList).IsAssignableFrom(field.FieldType) || typeof(Events.UnityEvent).IsAssignableFrom(field.FieldType))
                            field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    }
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool ended => gameObject.ended;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Also searches inactive children, whereas Unity's default call skips them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    /// <summary>
    /// The engine's player loop, run by the program that hosts the scene: one call is one frame.
    /// </summary>
    public static class PlayerLoop
    {
        public static void RunFrame()
        {
            if (SceneManagement.SceneManager.loading != null)
            {
                SceneManagement.SceneManager.loading = null;
                EndScene();
            }
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.gameObject.activeInHierarchy))
                Call(behaviour, "Update");
        }

        public static void EndScene()
        {
            GameObject.scene.ForEach(g => g.destroyed = true);
            GameObject.scene.Clear();
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
