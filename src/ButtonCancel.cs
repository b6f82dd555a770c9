/*
 * Runs the No button's bump, fade-out and destruction of both buttons, then invokes the supplied
 * Action.
 */
using UnityEngine;
using System.Collections;

public class ButtonCancel : MonoBehaviour {

    public GameObject ValidateButton;

    public ButtonValidate.PressedAction Action;

    public void OnClick()
    {
        
        // Disabling the collider blocks a second click during the animation.
        collider.enabled = false;
        // The coroutine is owned by NetworkWrapper.Instance, not by this button being destroyed.
        NetworkWrapper.Instance.StartCoroutine(this.Animation());

    }

    IEnumerator Animation()
    {
        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, 0.9f, true);
        yield return new WaitForSeconds(0.2f);
        float timer = 0.25f;
        TweenAlpha.Begin(gameObject, timer, 0.0f);
        Destroy(gameObject, timer);
        TweenAlpha.Begin(ValidateButton.gameObject, timer, 0.0f);
        Destroy(ValidateButton.gameObject, timer);
        // Runs as soon as the fades start, before both buttons are destroyed.
        this.Action.Invoke();

        AudioController.Play("Gui_YesNo_Button_No");
    }
}
