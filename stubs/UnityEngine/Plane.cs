// Stand-in for the Unity engine (UnityEngine.Plane): a plane n.p + d = 0 that a ray can hit.
namespace UnityEngine
{
    public struct Plane
    {
        private Vector3 m_normal;
        private float m_distance;

        public Plane(Vector3 inNormal, float d)
        {
            m_normal = inNormal.normalized;
            m_distance = d;
        }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, m_normal);
            float from = -Vector3.Dot(ray.origin, m_normal) - m_distance;
            if (Mathf.Abs(along) < 1E-06f)
            {
                enter = 0f;
                return false;
            }
            enter = from / along;
            return enter > 0f;
        }
    }
}
