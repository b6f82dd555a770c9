/*
 * Loads the ChooseAttack scene on press down, ignoring release.
 */
using UnityEngine;

public class ButtonAttack : MonoBehaviour {

    void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;

        Application.LoadLevel("ChooseAttack");
    }
}
