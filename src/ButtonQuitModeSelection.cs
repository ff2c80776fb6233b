/*
 * Forwards a click to MenuController.instance.QuitModeSelection and nothing more.
 */
using UnityEngine;

public class ButtonQuitModeSelection : MonoBehaviour
{
    void OnClick ()
    {
        MenuController.instance.QuitModeSelection ();
    }
}
