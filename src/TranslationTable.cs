using System.Collections.Generic;

/// <summary>
/// One language's texts by key.
/// </summary>
public class TranslationTable
{
    public readonly Dictionary<string, string> Texts = new Dictionary<string, string>();

    /// <summary>
    /// The text for that key, or the key itself when the language has none.
    /// </summary>
    public string GetTranslationFor(string key)
    {
        string text;
        return Texts.TryGetValue(key, out text) ? text : key;
    }
}
