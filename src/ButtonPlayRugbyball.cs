/*
 * Forwards a click to MenuController.instance.ClickButtonRugbyballMode and nothing more.
 */
using UnityEngine;

public class ButtonPlayRugbyball : MonoBehaviour
{
    void OnClick ()
    {
        MenuController.instance.ClickButtonRugbyballMode ();
    }
}
