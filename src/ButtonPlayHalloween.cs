/*
 * Disables its own GameObject on enable when gameModeEnable is false; otherwise forwards clicks to
 * MenuController.instance.ClickButtonHalloweenMode.
 */
using UnityEngine;

public class ButtonPlayHalloween : MonoBehaviour
{
    public bool gameModeEnable = true;

    void OnEnable ()
    {
        if (!gameModeEnable) {
            gameObject.SetActive(false);
        }
    }

    void OnClick ()
    {
        MenuController.instance.ClickButtonHalloweenMode ();
    }
}
