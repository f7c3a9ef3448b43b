using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using net.branovia.developer.View;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// Makes objects the way a scene or prefab file would: a GameObject with a component, and each
    /// serialized reference the component leaves empty filled with a child named after the field,
    /// holding that field's component. What can't be inferred is set by name with Set.
    /// </summary>
    public static class Builder
    {
        /// <summary>
        /// The component a list's item sample holds, by the list's type.
        /// </summary>
        public static readonly Dictionary<Type, Type> ItemSamples = new Dictionary<Type, Type>();

        public static GameObject Make(string name, Transform parent)
        {
            GameObject gameObject = new GameObject(name);
            if (parent != null)
            {
                gameObject.transform.SetParent(parent, false);
            }
            return gameObject;
        }

        public static T Add<T>(Transform parent, string name) where T : Component
        {
            return (T) Add(typeof(T), parent, name);
        }

        /// <summary>
        /// A new child with the component, wired. The parent chain must be inactive, so that Awake
        /// waits until the whole tree is built.
        /// </summary>
        public static Component Add(Type type, Transform parent, string name)
        {
            return Fill(Make(name, parent), type);
        }

        /// <summary>
        /// Adds the component to the object and fills its empty serialized references.
        /// </summary>
        public static Component Fill(GameObject gameObject, Type type)
        {
            if (type == typeof(LocalizedText) || typeof(Selectable).IsAssignableFrom(type) || typeof(UpgradeSceneView).IsAssignableFrom(type))
            {
                // Their scripts use a Text or an Image on the same object.
                gameObject.AddComponent(type == typeof(LocalizedText) ? typeof(Text) : typeof(Image));
            }
            Component component = gameObject.GetComponent(type) ?? gameObject.AddComponent(type);
            if (type == typeof(ProgressBar))
            {
                Add<ProgressBarImage>(gameObject.transform, "_fill");
            }
            // The engine's own components keep their defaults.
            foreach (FieldInfo field in SerializedFields(type).Where(field => field.DeclaringType.Assembly != typeof(Object).Assembly))
            {
                object value = field.GetValue(component);
                if (value is Object && (Object) value != null)
                {
                    continue;
                }
                if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(component, Add(field.FieldType, gameObject.transform, field.Name));
                }
                else if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, field.Name == "_itemSample" ? MakeItemSample(type, gameObject.transform) : Make(field.Name, gameObject.transform));
                }
                else if (value == null && field.FieldType.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
                else if (value == null && typeof(IList).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
                else if (value == null && field.FieldType == typeof(string))
                {
                    field.SetValue(component, string.Empty);
                }
            }
            // A button's label goes inside the button, as in a prefab.
            foreach (FieldInfo field in SerializedFields(type).Where(field => field.Name.EndsWith("ButtonText")))
            {
                Nest(component, field.Name.Substring(0, field.Name.Length - "Text".Length), field.Name);
            }
            return component;
        }

        /// <summary>
        /// Moves the objects of the named fields under the object of the parent field, as a prefab
        /// nests them.
        /// </summary>
        public static void Nest(Component component, string parentField, params string[] childFields)
        {
            Transform parent = ObjectOf(Get<object>(component, parentField)).transform;
            foreach (string childField in childFields)
            {
                ObjectOf(Get<object>(component, childField)).transform.SetParent(parent, false);
            }
        }

        private static GameObject ObjectOf(object value)
        {
            return value is Component ? ((Component) value).gameObject : (GameObject) value;
        }

        /// <summary>
        /// Sets a serialized field by name; for component arrays, pass the count of children to make.
        /// </summary>
        public static void Set(Component component, string fieldName, object value)
        {
            FieldInfo field = SerializedFields(component.GetType()).First(tmpField => tmpField.Name == fieldName);
            if (field.FieldType.IsArray && typeof(Component).IsAssignableFrom(field.FieldType.GetElementType()) && value is int)
            {
                Array array = Array.CreateInstance(field.FieldType.GetElementType(), (int) value);
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Add(field.FieldType.GetElementType(), component.transform, fieldName + i), i);
                }
                value = array;
            }
            field.SetValue(component, value);
        }

        public static T Get<T>(Component component, string fieldName)
        {
            return (T) SerializedFields(component.GetType()).First(field => field.Name == fieldName).GetValue(component);
        }

        /// <summary>
        /// A list's sample item sits in its own container, where the list puts the copies it makes.
        /// </summary>
        private static GameObject MakeItemSample(Type listType, Transform parent)
        {
            Transform items = Make("_items", parent).transform;
            Type itemType;
            if (ItemSamples.TryGetValue(listType, out itemType))
            {
                return Add(itemType, items, "_itemSample").gameObject;
            }
            return Add<Text>(items, "_itemSample").gameObject;
        }

        /// <summary>
        /// Unity's rule: public fields and [SerializeField] ones, but not static, readonly or delegates.
        /// </summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly
                        && !field.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }
    }
}
