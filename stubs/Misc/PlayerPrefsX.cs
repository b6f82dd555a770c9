// Replacement for the community PlayerPrefsX script: a colour kept in PlayerPrefs as its four floats.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetColor(string key, Color color)
    {
        // Stored as text such as "1;0;0;1" for red, not as PlayerPrefsX's encoded float array.
        PlayerPrefs.SetString(key, string.Join(";", new[] { color.r, color.g, color.b, color.a }.Select(c => c.ToString(CultureInfo.InvariantCulture))));
        return true;
    }

    public static Color GetColor(string key)
    {
        string[] parts = PlayerPrefs.GetString(key).Split(';');
        if (parts.Length != 4)
        {
            return new Color(0f, 0f, 0f, 0f);
        }
        float[] values = parts.Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
        return new Color(values[0], values[1], values[2], values[3]);
    }
}
