// Stand-in for the Unity engine (UnityEngine.Object): the base of everything the engine owns, with its
// name, Destroy, Instantiate, DontDestroyOnLoad and the == that is also true for a destroyed object.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, a destroyed object compared with Equals(null) gives false here, because Equals
    /// checks only reference identity and not the destroyed flag that == uses.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;
        private string m_name = string.Empty;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            EngineHost.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            obj.OnDestroyed();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_keepOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                return Cloner.Clone((GameObject)original);
            }
            if (original is Component)
            {
                Component source = (Component)original;
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                Cloner.Clone(source.gameObject, map);
                return map[source];
            }
            // For an object that is neither a GameObject nor a Component, this shallow copy keeps
            // the original's name, unlike Unity, which adds " (Clone)" to the name of every
            // instantiated copy.
            Object copy = (Object)original.MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform transform = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
            if (transform != null)
            {
                transform.position = position;
                transform.rotation = rotation;
            }
            return copy;
        }

        internal virtual void OnDestroyed()
        {
            m_destroyed = true;
        }

        internal static bool IsAlive(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x);
            bool yAlive = IsAlive(y);
            if (!xAlive || !yAlive)
            {
                return xAlive == yAlive;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }
}
