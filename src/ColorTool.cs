using UnityEngine;

/// <summary>
/// The team colours, by index.
/// </summary>
public static class ColorTool
{
    private static readonly Color[] s_colors =
    {
        new Color(0.86f, 0.16f, 0.16f, 1f),
        new Color(0.16f, 0.38f, 0.86f, 1f),
        new Color(0.2f, 0.72f, 0.24f, 1f),
        new Color(0.96f, 0.8f, 0.12f, 1f),
        new Color(0.6f, 0.24f, 0.8f, 1f),
        new Color(0.96f, 0.52f, 0.1f, 1f),
        new Color(0.1f, 0.78f, 0.82f, 1f),
        new Color(0.94f, 0.4f, 0.7f, 1f)
    };

    /// <summary>
    /// An index past the last colour wraps round to the first.
    /// </summary>
    public static Color GetColorFromIndex(int index)
    {
        return s_colors[index % s_colors.Length];
    }

    /// <summary>
    /// The index of that colour, or -1 when it is not a team colour.
    /// </summary>
    public static int GetColorIndex(Color color)
    {
        return System.Array.IndexOf(s_colors, color);
    }
}
