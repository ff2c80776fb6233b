// Stand-in for the iTween tweening library (not its code): Hash, MoveTo, ScaleTo, Stop and DrawLine as
// src/ calls them. Each tween is an iTween component on the object it moves, eased in and out.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutQuad
    }

    private bool scale;
    private Vector3 from, to;
    private float time, elapsed;
    private Vector3? lookTarget;
    private float lookTime;
    private Quaternion lookFrom;
    private GameObject completeTarget;
    private string complete;

    // Keys are matched in any case.
    public static Hashtable Hash (params object[] args)
    {
        Hashtable hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) {
            hash [args [i]] = args [i + 1];
        }
        return hash;
    }

    public static void MoveTo (GameObject target, Hashtable args)
    {
        iTween tween = Begin (target, false, target.transform.position, Position (args ["position"]), Convert.ToSingle (args ["time"]));
        if (args.Contains ("looktarget")) {
            tween.lookTarget = Position (args ["looktarget"]);
            tween.lookTime = args.Contains ("looktime") ? Convert.ToSingle (args ["looktime"]) : tween.time;
            tween.lookFrom = target.transform.rotation;
        }
        tween.completeTarget = args ["oncompletetarget"] as GameObject ?? target;
        tween.complete = args ["oncomplete"] as string;
    }

    public static void ScaleTo (GameObject target, Vector3 scale, float time)
    {
        Begin (target, true, target.transform.localScale, scale, time);
    }

    public static void Stop (GameObject target, bool includechildren)
    {
        foreach (iTween tween in target.GetComponents<iTween> ()) {
            Destroy (tween);
        }
        if (includechildren) {
            foreach (Transform child in target.transform) {
                Stop (child.gameObject, true);
            }
        }
    }

    // Path gizmos are drawn only in Unity's editor.
    public static void DrawLine (Transform[] line, Color color)
    {
    }

    // A new tween replaces one of the same kind on the object.
    private static iTween Begin (GameObject target, bool scale, Vector3 from, Vector3 to, float time)
    {
        foreach (iTween old in target.GetComponents<iTween> ()) {
            if (old.scale == scale) {
                Destroy (old);
            }
        }
        iTween tween = target.AddComponent<iTween> ();
        tween.scale = scale;
        tween.from = from;
        tween.to = to;
        tween.time = time;
        return tween;
    }

    private static Vector3 Position (object value)
    {
        return value is Transform transform ? transform.position : (Vector3)value;
    }

    void Update ()
    {
        elapsed += Time.deltaTime;
        float done = time > 0 ? Math.Min (1, elapsed / time) : 1;
        // Every tween uses this quadratic ease in and out. The easetype and delay keys are never
        // read, while the real iTween honours them and defaults to easeOutExpo.
        float eased = done < 0.5f ? 2 * done * done : -1 + (4 - 2 * done) * done;
        Vector3 value = from + (to - from) * eased;
        if (scale) {
            transform.localScale = value;
        } else {
            transform.position = value;
            if (lookTarget.HasValue) {
                Quaternion look = Quaternion.LookRotation (lookTarget.Value - value);
                transform.rotation = Quaternion.Lerp (lookFrom, look, lookTime > 0 ? elapsed / lookTime : 1);
            }
        }
        if (done >= 1) {
            Destroy (this);
            if (complete != null) {
                completeTarget.SendMessage (complete);
            }
        }
    }
}
