using UnityEngine;

/// <summary>
/// The "please update the game" popup (prefab SoftUpgrade): its label shows the translated message.
/// </summary>
public class SoftUpgrade : MonoBehaviour
{
    public void SetText(string key)
    {
        GetComponentInChildren<UILabel>().text = TranslationBase.Translate(key);
    }
}
