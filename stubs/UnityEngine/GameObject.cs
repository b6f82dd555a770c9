// Stand-in for the Unity engine (UnityEngine.GameObject): components, the active state with its Awake,
// OnEnable and OnDisable messages, Find, SendMessage and the Unity 4 shortcuts the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        internal bool m_asset;
        private readonly Transform m_transform;

        /// <summary>
        /// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            EngineHost.s_roots.Add(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && !m_asset && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                SendActivation(activeInHierarchy);
            }
        }

        internal void SendActivation(bool active)
        {
            foreach (Transform child in m_transform.AllInHierarchy())
            {
                if (IsActiveBelow(child))
                {
                    foreach (Component component in child.gameObject.m_components.ToArray())
                    {
                        if (active)
                        {
                            component.Activate();
                        }
                        else
                        {
                            component.Deactivate();
                        }
                    }
                }
            }
        }

        private bool IsActiveBelow(Transform child)
        {
            for (Transform t = child; t != m_transform; t = t.parent)
            {
                if (!t.gameObject.m_activeSelf)
                {
                    return false;
                }
            }
            return true;
        }

        private void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour)
            {
                EngineHost.s_behaviours.Add((MonoBehaviour)component);
            }
            if (activeInHierarchy)
            {
                component.Activate();
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_components)
            {
                if (type.IsInstanceOfType(component) && !component.m_destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            List<T> found = new List<T>();
            foreach (Transform child in m_transform.AllInHierarchy())
            {
                if (!includeInactive && !child.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in child.gameObject.m_components)
                {
                    if (component is T && !component.m_destroyed)
                    {
                        found.Add((T)component);
                    }
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // Every component is called whatever the object's active state, where Unity sends no
            // message to an inactive object.
            foreach (Component component in m_components.ToArray())
            {
                received |= component.Send(methodName, value == null ? new object[0] : new object[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void RemoveComponent(Component component)
        {
            m_components.Remove(component);
        }

        internal override void OnDestroyed()
        {
            if (m_destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                SendActivation(false);
            }
            base.OnDestroyed();
            foreach (Transform child in m_transform.Children())
            {
                child.gameObject.OnDestroyed();
            }
            foreach (Component component in m_components.ToArray())
            {
                component.OnDestroyed();
            }
            if (m_transform.parent != null)
            {
                m_transform.parent.m_children.Remove(m_transform);
            }
            EngineHost.s_roots.Remove(this);
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            foreach (GameObject root in EngineHost.s_roots.ToArray())
            {
                if (!root.activeInHierarchy)
                {
                    continue;
                }
                if (path.Contains("/"))
                {
                    int slash = path.IndexOf('/');
                    if (root.name == path.Substring(0, slash))
                    {
                        Transform found = root.transform.Find(path.Substring(slash + 1));
                        if (found != null && found.gameObject.activeInHierarchy)
                        {
                            return found.gameObject;
                        }
                    }
                    continue;
                }
                foreach (Transform child in root.transform.AllInHierarchy())
                {
                    if (child.name == path && child.gameObject.activeInHierarchy && (child == root.transform || !name.StartsWith("/")))
                    {
                        return child.gameObject;
                    }
                }
            }
            return null;
        }
    }
}
