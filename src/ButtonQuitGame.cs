/*
 * Forwards a click to GoalGameController.instance.ClickButtonQuitGame and nothing more.
 */
using UnityEngine;

public class ButtonQuitGame : MonoBehaviour
{
    void OnClick ()
    {
        GoalGameController.instance.ClickButtonQuitGame ();
    }
}
