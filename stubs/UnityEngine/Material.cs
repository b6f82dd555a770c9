// Stand-in for the Unity engine (UnityEngine.Material): keeps the shader properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public void SetColor(string name, Color color)
        {
            m_properties[name] = color;
        }

        public Color GetColor(string name)
        {
            return (Color)m_properties[name];
        }

        public void SetTexture(string name, Texture texture)
        {
            m_properties[name] = texture;
        }
    }
}
