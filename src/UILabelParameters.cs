using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On a label whose text is a translation key: the values that go into the placeholders {0}, {1}... of
/// its translated text.
/// </summary>
public class UILabelParameters : MonoBehaviour
{
    public List<string> Parameters = new List<string>();

    private string m_shown;

    /// <summary>
    /// A new text on the label is a translation key: it shows the translation with the parameters in.
    /// </summary>
    void Update()
    {
        UILabel label = GetComponent<UILabel>();
        if (label.text != m_shown)
        {
            m_shown = GetParameterText(TranslationBase.Translate(label.text), Parameters);
            label.text = m_shown;
        }
    }

    public static string GetParameterText(string text, List<string> parameters)
    {
        for (int i = 0; i < parameters.Count; i++)
        {
            text = text.Replace("{" + i + "}", parameters[i]);
        }
        return text;
    }
}
