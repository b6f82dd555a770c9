using UnityEngine;

/// <summary>
/// The battle's interface: its NGUI camera and whether gameplay input may move units.
/// </summary>
public class UI : MonoBehaviour
{
    public static UI Instance;

    public Camera CameraUI;
    public InputsGameplay InputsGameplay = new InputsGameplay();

    void Awake()
    {
        Instance = this;
    }
}
