// Stands in for Unity's engine (not Unity itself): objects, components and behaviours, with only
// the members that the game's scripts and the Player use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object target) => Engine.Destroy(target);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent);

        /// <summary>
        /// Returns the name alone; Unity's Object.ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() => name;
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

        public static void print(object message) => Engine.Print(message);
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new();
        internal bool active = true;
        internal bool destroyed;
        internal bool inScene;
        /// <summary>Creation order: where several boxes hold a point, the one made last is hit.</summary>
        internal long serial;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            Engine.Created(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; ; t = t.parent)
                {
                    if (!t.owner.active || t.owner.destroyed) return false;
                    if (t.parent == null) return t.owner.inScene;
                }
            }
        }

        public static GameObject Find(string name) => Engine.Find(name, true);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public IEnumerable<Component> GetComponents() => components;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { owner = this };
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent on either change, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.WakeUp(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new();

        public Transform parent => parentTransform;
        public IReadOnlyList<Transform> Children => children;

        /// <summary>The sum of the local positions up the tree.</summary>
        public Vector3 WorldPosition => parent == null ? localPosition : parent.WorldPosition + localPosition;

        public void SetParent(Transform newParent)
        {
            // The local position is kept, so the world position changes; Unity's SetParent keeps
            // the world position by default and adjusts the local one.
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(owner);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.AddRoot(owner);
        }
    }
}
