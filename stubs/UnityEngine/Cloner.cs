// Stand-in for the Unity engine (what Instantiate does to a prefab: clone the tree, copy the
// serialized fields, remap references into the clone), written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;
        private static readonly Dictionary<(Type, Type), FieldInfo[]> FieldCache = new Dictionary<(Type, Type), FieldInfo[]>();

        // Returns the map source -> clone of every GameObject and component of the tree.
        internal static Dictionary<object, object> Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, typeof(Component), map, 0);
                }
            }
            clone.transform.Attach(parent);
            Engine.Refresh(clone);
            return map;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, false);
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            foreach (Component component in source._components.Where(c => !c._destroyed))
            {
                map[component] = component is Transform
                    ? clone.transform
                    : Engine.CreateComponent(component.GetType(), clone);
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform._parent = clone.transform;
                clone.transform._children.Add(childClone.transform);
            }
            return clone;
        }

        // Public non-readonly or [SerializeField] instance fields declared below `stopAt`.
        internal static FieldInfo[] SerializedFields(Type type, Type stopAt)
        {
            if (!FieldCache.TryGetValue((type, stopAt), out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != stopAt; t = t.BaseType)
                {
                    list.AddRange(t.GetFields(flags).Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                }
                fields = list.ToArray();
                FieldCache[(type, stopAt)] = fields;
            }
            return fields;
        }

        private static void CopyFields(object source, object target, Type stopAt, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType(), stopAt))
            {
                object value = field.GetValue(source);
                // UnityEvent fields are skipped, so a clone keeps the event its own field
                // initializer made and gets none of the source's listeners. Unity copies an
                // event's persistent listeners when it instantiates.
                if (value is UnityEventBase || typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                if (TryCopy(value, map, depth, out object copy))
                {
                    field.SetValue(target, copy);
                }
            }
        }

        // False when the value is of a kind that is not copied (the clone keeps its own).
        private static bool TryCopy(object value, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object unityObject)
            {
                if (map.TryGetValue(unityObject, out object mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            if (depth >= MaxDepth)
            {
                return false;
            }
            Type type = value.GetType();
            if (value is Array array && array.Rank == 1)
            {
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (TryCopy(array.GetValue(i), map, depth + 1, out object element))
                    {
                        newArray.SetValue(element, i);
                    }
                }
                copy = newArray;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var newList = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    newList.Add(TryCopy(item, map, depth + 1, out object element) ? element : null);
                }
                copy = newList;
                return true;
            }
            // Only the game's own [Serializable] classes (not the framework's, e.g. Dictionary).
            bool custom = !type.IsGenericType && !type.IsArray && !type.Assembly.GetName().Name.StartsWith("System");
            if (custom && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, instance, typeof(object), map, depth + 1);
                copy = instance;
                return true;
            }
            return false;
        }
    }
}
