// Stand-in for the Unity engine (UnityEngine.Object: identity, Instantiate, Destroy, lookups),
// written for this project; not Unity's code.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other kind of Object, such as a Sprite or a ScriptableObject, throws here, while
            // Unity's Instantiate clones it.
            if (source is null)
            {
                throw new ArgumentException("Only a GameObject or a Component can be instantiated.");
            }
            var map = Cloner.Clone(source, parent);
            return (T)map[original];
        }

        // Deferred to the end of the current (or next) Host.Step.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.QueueDestroy(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null)
            {
                return;
            }
            Transform root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            if (Engine.Remove(Engine.SceneRoots, root.gameObject))
            {
                Engine.DontDestroyRoots.Add(root.gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in Engine.AllRoots())
            {
                if (!root.activeInHierarchy)
                {
                    continue;
                }
                T found = root.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
