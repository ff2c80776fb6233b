/*
 * Forwards a click to MenuController.instance.ClickButtonWatermelonMode and nothing more.
 */
using UnityEngine;

public class ButtonPlayWatermelon : MonoBehaviour
{
    void OnClick ()
    {
        MenuController.instance.ClickButtonWatermelonMode ();
    }
}
