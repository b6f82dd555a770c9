using UnityEngine;

/// <summary>
/// Plays the tweens of the UI panels it is handed.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
    /// <summary>
    /// Plays every tween of the panel and its children from the start.
    /// </summary>
    public void CallUITweens(GameObject panel)
    {
        foreach (UITweener tween in panel.GetComponentsInChildren<UITweener>())
        {
            tween.Reset();
            tween.Play(true);
        }
    }
}
