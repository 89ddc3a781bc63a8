// Stand-in for the Unity engine: GameObject, with the components it carries and the lifecycle
// messages Unity sends on activation (Awake, OnEnable, OnDisable).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name = "New Game Object") : this(name, true)
        {
        }

        /// <summary>
        /// An object out of the scene is what Resources gives: a prefab that no frame reaches.
        /// </summary>
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            _components.Add(transform);
            if (inScene)
            {
                EngineHost.AllObjects.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy =>
            _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<Component> Components => _components.ToList();

        public void SetActive(bool value)
        {
            _activeSelf = value;
            RefreshActivation();
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            _components.Add(component);
            (component as Behaviour)?.RefreshActivation();
            return component;
        }

        public static GameObject Find(string name)
        {
            return EngineHost.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal void RemoveComponent(Component component)
        {
            _components.Remove(component);
            (component as Behaviour)?.Deactivate();
        }

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable to this object's and its children's behaviours,
        /// wherever their state no longer matches the hierarchy.
        /// </summary>
        internal void RefreshActivation()
        {
            foreach (var behaviour in _components.OfType<Behaviour>().ToList())
            {
                behaviour.RefreshActivation();
            }
            foreach (Transform child in transform)
            {
                child.gameObject.RefreshActivation();
            }
        }

        internal void DestroyObject()
        {
            _activeSelf = false;
            RefreshActivation();
            transform.SetParent(null, false);
            foreach (var gameObject in EngineHost.AllObjects.Where(o => o == this || o.transform.IsChildOf(transform)).ToList())
            {
                EngineHost.AllObjects.Remove(gameObject);
                EngineHost.KeptOnLoad.Remove(gameObject);
            }
        }
    }
}
