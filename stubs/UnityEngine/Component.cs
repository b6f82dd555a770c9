// Stand-in for the Unity engine (UnityEngine.Component): what is attached to a GameObject, and the engine
// messages (Awake, OnEnable, OnDisable, OnDestroy and any SendMessage) called by name, of any access.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        internal virtual bool IsEnabled
        {
            get { return true; }
        }

        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Send("Awake");
            }
            if (IsEnabled && !m_destroyed && m_gameObject.activeInHierarchy)
            {
                Send("OnEnable");
            }
        }

        internal virtual void Deactivate()
        {
            if (IsEnabled)
            {
                Send("OnDisable");
            }
        }

        internal override void OnDestroyed()
        {
            if (m_destroyed)
            {
                return;
            }
            if (!m_gameObject.m_destroyed && m_gameObject.activeInHierarchy)
            {
                Deactivate();
            }
            if (m_awoken)
            {
                Send("OnDestroy");
            }
            base.OnDestroyed();
            m_gameObject.RemoveComponent(this);
        }

        internal bool Send(string methodName, params object[] args)
        {
            MethodInfo method = FindMethod(GetType(), methodName, args.Length);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                // The exception reaches the caller and ends EngineHost.Frame; Unity logs it and
                // goes on with the next script.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string methodName, int argCount)
        {
            string key = type.FullName + ":" + methodName + ":" + argCount;
            MethodInfo found;
            lock (s_methods)
            {
                if (s_methods.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && method.GetParameters().Length == argCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            lock (s_methods)
            {
                s_methods[key] = found;
            }
            return found;
        }
    }
}
