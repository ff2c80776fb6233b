// Stand-in for the ad service's controller (not its code): shows no ad, only prints which was asked for.
using UnityEngine;

public class AdController : MonoBehaviour
{
    public static AdController instance;

    void Awake ()
    {
        instance = this;
    }

    public void CacheInterstitial (string placement)
    {
        Debug.Log ("Ad: interstitial " + placement + " cached (no ad)");
    }

    public void ShowInterstitial (string placement)
    {
        Debug.Log ("Ad: interstitial " + placement + " asked for (no ad shown)");
    }

    public void ShowInterstitialFromMenu ()
    {
        Debug.Log ("Ad: menu interstitial asked for (no ad shown)");
    }
}
