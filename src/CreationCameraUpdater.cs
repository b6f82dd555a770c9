using UnityEngine;

/// <summary>
/// The building map's camera: the player's zoom, animated toward a destination.
/// </summary>
public class CreationCameraUpdater : MonoBehaviour
{
    /// <summary>
    /// Set while the camera must not follow the player's controls.
    /// </summary>
    public static bool DisableCamera;

    public static CreationCameraUpdater Instance;

    public float Zoom = 1f;
    private float m_zoomDestination = 1f;

    void Awake()
    {
        Instance = this;
    }

    public void SetZoomDestination(float zoom)
    {
        m_zoomDestination = zoom;
    }

    void Update()
    {
        Zoom += (m_zoomDestination - Zoom) * Mathf.Clamp01(Time.deltaTime * 5f);
    }
}
