// Stand-in for the PlayHaven more-games service (not its code): a request only prints that it was made.
using UnityEngine;

namespace PlayHaven
{
    public class PlayHavenContentRequester : MonoBehaviour
    {
        public void Request ()
        {
            Debug.Log ("PlayHaven: more games requested");
        }
    }
}
