/*
 * Forwards a click to MenuController.instance.ClickButtonRateMe and nothing more.
 */
using UnityEngine;

public class ButtonRateMe : MonoBehaviour
{
    void OnClick ()
    {
        MenuController.instance.ClickButtonRateMe ();
    }
}
