using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values that go into the placeholders {0}, {1}... of a label's translated text.
/// </summary>
public class UILabelParameters : MonoBehaviour
{
    public List<string> Parameters = new List<string>();

    public static string GetParameterText(string text, List<string> parameters)
    {
        for (int i = 0; i < parameters.Count; i++)
        {
            text = text.Replace("{" + i + "}", parameters[i]);
        }
        return text;
    }
}
