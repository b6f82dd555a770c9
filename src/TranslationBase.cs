/// <summary>
/// The game's texts: the table of the current language, empty until texts are put in.
/// </summary>
public class TranslationBase
{
    public static TranslationBase Instance = new TranslationBase(new TranslationTable());

    public TranslationTable current;

    public TranslationBase(TranslationTable table)
    {
        current = table;
    }

    public string GetTranslationFor(string key)
    {
        return current.GetTranslationFor(key);
    }

    /// <summary>
    /// The text for that key in the current language, or the key itself when it has none.
    /// </summary>
    public static string Translate(string key)
    {
        return Instance.GetTranslationFor(key);
    }
}
