using UnityEngine;

/// <summary>
/// On the profile-creation screen's Listener: shows why the profile was refused.
/// </summary>
public class NewProfileErrorLabel : MonoBehaviour
{
    void NewProfileError(string key)
    {
        GetComponent<UILabel>().text = TranslationBase.Translate(key);
    }
}
