// Stand-in for the Unity engine (UnityEngine.RenderTexture): a camera's target; nothing is drawn into it.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public FilterMode filterMode;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }
}
