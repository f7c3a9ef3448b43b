// Stand-in for the Unity engine (Component, Transform, RectTransform, Behaviour, Canvas,
// CanvasRenderer), written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }
    }

    // Values are only stored: position and localPosition are independent, no matrix math.
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        [SerializeField] private Vector3 _position;
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Vector3 _localScale = Vector3.one;
        [SerializeField] private Vector3 _eulerAngles;

        public Vector3 position { get { return _position; } set { _position = value; } }
        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 eulerAngles { get { return _eulerAngles; } set { _eulerAngles = value; } }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        // A null parent makes the object a root of the current scene.
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            // worldPositionStays is ignored and no stored position, rotation or scale changes.
            // When it is true, Unity recomputes the local values so that the world position,
            // rotation and scale stay as they were.
            if (_destroyed || (!(parent is null) && parent._destroyed))
            {
                return;
            }
            for (Transform t = parent; !(t is null); t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform can't be its own ancestor.");
                    return;
                }
            }
            Detach();
            Attach(parent);
            Engine.Refresh(gameObject);
        }

        public void SetAsLastSibling()
        {
            MoveInSiblings(-1);
        }

        public void SetAsFirstSibling()
        {
            MoveInSiblings(0);
        }

        public int GetSiblingIndex()
        {
            return Engine.IndexOf(Siblings(), SiblingItem());
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // The angles are added per axis and never wrapped, so eulerAngles can go past 360.
            // Unity composes the new rotation with the current one as a quaternion and reports
            // eulerAngles between 0 and 360.
            _eulerAngles = _eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        internal void Detach()
        {
            if (_parent is null)
            {
                Engine.Remove(Engine.SceneRoots, gameObject);
                Engine.Remove(Engine.DontDestroyRoots, gameObject);
            }
            else
            {
                Engine.Remove(_parent._children, this);
                _parent = null;
            }
        }

        internal void Attach(Transform parent)
        {
            _parent = parent;
            if (parent is null)
            {
                Engine.SceneRoots.Add(gameObject);
            }
            else
            {
                parent._children.Add(this);
            }
        }

        private IList Siblings()
        {
            if (!(_parent is null))
            {
                return _parent._children;
            }
            return Engine.IndexOf(Engine.SceneRoots, gameObject) >= 0 ? Engine.SceneRoots : Engine.DontDestroyRoots;
        }

        // Roots are listed as GameObjects, children as Transforms.
        private object SiblingItem()
        {
            return _parent is null ? gameObject : this;
        }

        private void MoveInSiblings(int index)
        {
            IList siblings = Siblings();
            object item = SiblingItem();
            if (Engine.Remove(siblings, item))
            {
                siblings.Insert(index < 0 ? siblings.Count : index, item);
            }
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 _sizeDelta;
        [SerializeField] private Vector2 _anchoredPosition;

        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 anchoredPosition { get { return _anchoredPosition; } set { _anchoredPosition = value; } }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        // Changing it on an active object runs OnEnable / OnDisable.
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (this is MonoBehaviour behaviour && !(_gameObject is null))
                    {
                        Engine.UpdateState(behaviour);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !_destroyed && _enabled && _gameObject.activeInHierarchy; }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
        private float _alpha = 1f;

        public void SetAlpha(float alpha)
        {
            _alpha = alpha;
        }

        public float GetAlpha()
        {
            return _alpha;
        }
    }
}
