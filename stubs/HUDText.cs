// Stand-in for NGUI's HUD Text add-on (not its code): each message added stays on screen for its
// stay time and a short fade, then is dropped.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    private const float fadeTime = 0.5f;
    private List<float> dropTimes = new List<float> ();

    public List<string> messages = new List<string> ();

    public void Add (object text, Color color, float stay)
    {
        messages.Add (text.ToString ());
        dropTimes.Add (Time.time + stay + fadeTime);
    }

    void Update ()
    {
        for (int i = messages.Count - 1; i >= 0; i--) {
            if (dropTimes [i] <= Time.time) {
                messages.RemoveAt (i);
                dropTimes.RemoveAt (i);
            }
        }
    }
}
