/*
 * After StartFloating records the current position, each Update offsets the object from it by
 * SmoothRandom output scaled to z only, by 0.2.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{
    private bool startFloating;

    private float speed;

    private Vector3 range;

    private Vector3 position;
    
	void Start ()
    {
        startFloating = false;
        speed = 0.1f;
        range = new Vector3 (0, 0, 0.2f);
	}

    /// <summary>
    /// Calling this before Start runs is undone, since Start clears the flag.
    /// </summary>
    public void StartFloating ()
    {
        startFloating = true;

        position = transform.position;
    }

    void Update ()
    {
        if (!startFloating) {
            return;
        }

        transform.position = position + Vector3.Scale (SmoothRandom.GetVector3 (speed), range);
    }
}
