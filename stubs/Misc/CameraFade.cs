// Replacement for the community CameraFade script: a screen overlay colour that fades in (from the colour
// to clear) or out (from clear to the colour) over a duration after a delay; nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public Color CurrentScreenOverlayColor = Color.clear;
    public Color TargetScreenOverlayColor = Color.clear;
    private Color m_startColor;
    private float m_fadeDuration;
    private float m_fadeStart;

    private static CameraFade Instance
    {
        get
        {
            GameObject existing = GameObject.Find("CameraFade");
            return existing != null ? existing.GetComponent<CameraFade>() : new GameObject("CameraFade").AddComponent<CameraFade>();
        }
    }

    public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay)
    {
        CameraFade fade = Instance;
        Color clear = new Color(newScreenOverlayColor.r, newScreenOverlayColor.g, newScreenOverlayColor.b, 0f);
        fade.m_startColor = isFadeIn ? newScreenOverlayColor : clear;
        fade.TargetScreenOverlayColor = isFadeIn ? clear : newScreenOverlayColor;
        fade.CurrentScreenOverlayColor = fade.m_startColor;
        fade.m_fadeDuration = fadeDuration;
        fade.m_fadeStart = Time.time + fadeDelay;
    }

    void Update()
    {
        if (Time.time < m_fadeStart)
        {
            return;
        }
        float factor = m_fadeDuration > 0f ? (Time.time - m_fadeStart) / m_fadeDuration : 1f;
        CurrentScreenOverlayColor = Color.Lerp(m_startColor, TargetScreenOverlayColor, factor);
    }
}
