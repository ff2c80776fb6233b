/*
 * Forwards a click, with its configured level and mode, to MenuController.ClickPlay.
 */
using UnityEngine;

public class ButtonPlayMode : MonoBehaviour
{
    public EGAMELEVEL level;
    public EGAMEMODE mode;

    void OnClick ()
    {
        MenuController.instance.ClickPlay (level, mode);
    }
}
