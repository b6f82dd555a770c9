/*
 * Runs the Yes button: it plays a sound when it appears, and on click bumps, fades and destroys
 * itself and the paired cancel button, then invokes Validate.
 */
using UnityEngine;
using System.Collections;

public class ButtonValidate : MonoBehaviour
{
    public delegate void PressedAction();

    public GameObject CancelButton;

    public ButtonValidate.PressedAction Validate;


    void Start()
    {
        AudioController.Play("Gui_YesNo_Apparition");
    }


    public void OnClick()
    {
        collider.enabled = false;

        // Step 8 of the tutorial reports a validated training to analytics.
        if(GameTools.Player.TutorialStep == 8)
        {
            Analytics.Instance.ValidateTraining();
        }

        // Hosted on NetworkWrapper.Instance, so the coroutine is not owned by this button, which
        // the animation destroys.
        NetworkWrapper.Instance.StartCoroutine(this.Animation());
    }

    IEnumerator Animation()
    {
        float timer = 0.25f;

        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, 0.9f, true);
        yield return new WaitForSeconds(0.2f);

        TweenAlpha.Begin(gameObject, timer, 0.0f);
        Destroy(gameObject, timer);
        TweenAlpha.Begin(CancelButton.gameObject, timer, 0.0f);
        Destroy(CancelButton.gameObject, timer);

        // Invoked right after the fades start, while both buttons still exist for 0.25 s.
        this.Validate.Invoke();
    }
}
