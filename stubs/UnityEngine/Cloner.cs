// Part of the engine stand-in: Instantiate's copy of a hierarchy. Serialized fields (public or
// [SerializeField], not [NonSerialized]) are copied; references into the copied hierarchy point at the
// copies; [Serializable] classes, arrays and lists are copied deeply, as the engine serializes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            return Clone(original, new Dictionary<Object, Object>());
        }

        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = CreateCopies(original.transform, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (copy.activeInHierarchy)
            {
                copy.SendActivation(true);
            }
            return copy;
        }

        private static GameObject CreateCopies(Transform original, Dictionary<Object, Object> map)
        {
            GameObject source = original.gameObject;
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[original] = copy.transform;
            foreach (Component component in source.m_components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.m_gameObject = copy;
                copy.m_components.Add(clone);
                if (clone is MonoBehaviour)
                {
                    EngineHost.s_behaviours.Add((MonoBehaviour)clone);
                }
                map[component] = clone;
            }
            foreach (Transform child in original.m_children)
            {
                GameObject childCopy = CreateCopies(child, map);
                EngineHost.s_roots.Remove(childCopy);
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!serialized || field.IsNotSerialized || field.IsInitOnly)
                    {
                        continue;
                    }
                    object value;
                    if (TryCopy(field.GetValue(source), map, out value))
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            // Structs are copied as they are, so a Unity object held inside a [Serializable]
            // struct still points at the original. A null reference to a [Serializable] class also
            // stays null. Unity remaps references inside structs too and fills a null custom-class
            // field with a new instance.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            if (value is Delegate)
            {
                return false;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element;
                    TryCopy(source.GetValue(i), map, out element);
                    array.SetValue(element, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element;
                    TryCopy(item, map, out element);
                    list.Add(element);
                }
                copy = list;
                return true;
            }
            if (type.IsSerializable && !(type.Namespace ?? string.Empty).StartsWith("System"))
            {
                // The copy takes the value's own runtime type. Unity serializes such fields by
                // their declared type, so there a subclass instance comes back as the base class.
                copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
