using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A question to the player on the object "Popup": a title, a message, and yes, no (and later) answers
/// that call the actions given for them and close it.
/// </summary>
public class GenericPopup : MonoBehaviour
{
    public enum PopupType
    {
        YesNo,
        YesNoLater
    }

    public UILabel Title;
    public UILabel Message;
    public PopupType Type;

    private Action m_onYes;
    private Action m_onNo;
    private Action m_onLater;

    /// <summary>
    /// Shows the popup under parent (a root object when null), bumping in to that scale, and runs until it
    /// is answered. Title and message are translation keys or texts; the message's placeholders take
    /// messageParams.
    /// </summary>
    public static IEnumerator CreatePopup(string title, string message, PopupType type, Action onYes, Action onNo = null, Action onLater = null, float scale = 1f, string[] messageParams = null, GameObject parent = null)
    {
        AudioController.Play("Gui_YesNo_Apparition");
        GameObject go = new GameObject("Popup");
        if (parent != null)
        {
            GenericTool.SetParentNGUI(go, parent);
        }
        GenericPopup popup = go.AddComponent<GenericPopup>();
        popup.Type = type;
        popup.m_onYes = onYes;
        popup.m_onNo = onNo;
        popup.m_onLater = onLater;
        popup.Title = AddLabel(go, "Title", TranslationBase.Translate(title));
        popup.Message = AddLabel(go, "Message", UILabelParameters.GetParameterText(TranslationBase.Translate(message), new List<string>(messageParams ?? new string[0])));
        GenericTool.TweenScaleBump(go, Vector3.one * scale);
        while (go != null)
        {
            yield return null;
        }
    }

    public void OnYes()
    {
        AudioController.Play("Gui_Warning_Yes");
        Close(m_onYes);
    }

    public void OnNo()
    {
        AudioController.Play("Gui_YesNo_Button_No");
        Close(m_onNo);
    }

    public void OnLater()
    {
        AudioController.Play("Gui_YesNo_Button_No");
        Close(m_onLater);
    }

    private void Close(Action answer)
    {
        Destroy(gameObject);
        if (answer != null)
        {
            answer();
        }
    }

    private static UILabel AddLabel(GameObject popup, string name, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = popup.transform;
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        return label;
    }
}
