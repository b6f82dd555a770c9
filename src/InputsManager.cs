using UnityEngine;

/// <summary>
/// Reads the device's input once a frame (InputsMonoBehaviour drives it): the primary pointer, the
/// first touch or else the mouse, goes into InputScreen0.
/// </summary>
public class InputsManager
{
    public static readonly InputsManager Instance = new InputsManager();

    public InputScreen InputScreen0 = new InputScreen();

    public void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            InputScreen0.IsDown = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            InputScreen0.Position = touch.position;
        }
        else
        {
            InputScreen0.IsDown = Input.GetMouseButton(0);
            InputScreen0.Position = Input.mousePosition;
        }
    }
}
