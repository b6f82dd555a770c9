// Stand-in for the Unity engine's enums that the scripts name.
namespace UnityEngine
{
    /// <summary>
    /// Only a few of Unity's keys, with the engine's own numbers.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        Menu = 319
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }
}
