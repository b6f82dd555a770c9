// Stand-in for the Unity engine (UnityEngine.Texture2D): a picture that keeps the bytes it was made from
// (EncodeToPNG gives them back); ReadPixels reads nothing, as no renderer is rebuilt.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        internal byte[] m_bytes;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            return m_bytes;
        }
    }
}
