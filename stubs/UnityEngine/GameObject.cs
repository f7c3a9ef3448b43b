// Stand-in for the Unity engine (GameObject: components, activation, hierarchy lookups),
// written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;
        private Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        // Every object gets a RectTransform first and starts as an active root of the current scene.
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform and not a RectTransform, so a cast of
            // transform to RectTransform succeeds here on every object, while in Unity it succeeds
            // only on UI objects.
            _transform = new RectTransform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (sceneRoot)
            {
                Engine.SceneRoots.Add(this);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
            internal set { _activeSelf = value; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = _transform._parent;
                return _activeSelf && !_destroyed && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value && !_destroyed)
            {
                _activeSelf = value;
                Engine.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the [RequireComponent] types the object lacks first; a Transform is never added twice.
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return _transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type needed = require.m_Type0;
                // Only m_Type0 is read, so a second or third required type is never added; Unity
                // also adds the types named in m_Type1 and m_Type2.
                if (needed != null && !needed.IsAbstract && GetComponent(needed) == null)
                {
                    AddComponent(needed);
                }
            }
            Component component = Engine.CreateComponent(componentType, this);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Engine.UpdateState(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            foreach (Component c in _components)
            {
                if (!c._destroyed && c is T t)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        // Includes this object; without includeInactive, inactive objects (and their subtrees) are skipped.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, includeInactive, found, true);
            }
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, includeInactive, found, false);
            }
            return found.ToArray();
        }

        // Self, then ancestors; inactive objects are included on purpose.
        public T GetComponentInParent<T>()
        {
            // Unity's GetComponentInParent without arguments skips inactive objects, so a
            // component on an inactive object or ancestor is returned here but not in Unity.
            for (Transform t = _transform; !(t is null); t = t._parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        private static bool Collect<T>(GameObject go, bool includeInactive, List<T> found, bool firstOnly)
        {
            foreach (Component c in go._components)
            {
                if (!c._destroyed && c is T t)
                {
                    found.Add(t);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in go._transform._children)
            {
                if ((includeInactive || child.gameObject.activeSelf)
                    && Collect(child.gameObject, includeInactive, found, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
