// Stand-in for the Unity engine (UnityEngine.Texture): a picture's size; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }
}
