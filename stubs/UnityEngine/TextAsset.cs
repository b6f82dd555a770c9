// Stand-in for the Unity engine (UnityEngine.TextAsset): a text file of the build.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text = string.Empty;
    }
}
