// Stand-in for NGUI (not its code): UILabel and NGUITools.SetActive, the members that src/ calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public static class NGUITools
{
    public static void SetActive (GameObject go, bool state)
    {
        go.SetActive (state);
    }
}
