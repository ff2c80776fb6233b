/*
 * Forwards a click to GoalGameController.instance.ClickButtonReplay and nothing more.
 */
using UnityEngine;

public class ButtonReplay : MonoBehaviour
{
    void OnClick ()
    {
        GoalGameController.instance.ClickButtonReplay ();
    }
}
