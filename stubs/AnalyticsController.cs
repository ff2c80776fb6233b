// Stand-in for the analytics service's controller (not its code): prints each event.
using UnityEngine;

public class AnalyticsController : MonoBehaviour
{
    public static AnalyticsController instance;

    void Awake ()
    {
        instance = this;
    }

    public void LogEvent (string eventName)
    {
        Debug.Log ("Analytics: " + eventName);
    }
}
