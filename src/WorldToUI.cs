using UnityEngine;

/// <summary>
/// Keeps a UI element over a world position, shifted by Offset.
/// </summary>
public class WorldToUI : MonoBehaviour
{
    public Vector3 WorldPosition;
    public Vector3 Offset;

    void Update()
    {
        transform.position = UI.Instance.CameraUI.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(WorldPosition)) + Offset;
    }
}
