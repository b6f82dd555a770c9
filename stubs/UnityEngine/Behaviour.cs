// Stand-in for the Unity engine (UnityEngine.Behaviour): a component that can be enabled, sending
// OnEnable and OnDisable when it changes while its object is active.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled)
                {
                    return;
                }
                m_enabled = value;
                if (m_awoken && !m_destroyed && gameObject.activeInHierarchy)
                {
                    Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !m_destroyed && gameObject.activeInHierarchy; }
        }

        internal override bool IsEnabled
        {
            get { return m_enabled; }
        }
    }
}
