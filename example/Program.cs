// The start: registers the scenes, loads Menu, then runs the player's commands from standard input,
// one a line, as the engine's host would feed it time, touches, keys, button clicks and collisions.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Main ()
    {
        // Scenes.Register stores each scene builder with PlayerLoop.Register, so it has to run
        // before Load can find "Menu".
        Scenes.Register ();
        PlayerLoop.Load ("Menu");
        // Runs the menu's first frame before any input is read, just as Command does after a scene
        // change.
        PlayerLoop.Frame ();
        string line;
        // Reading stops at the end of input, or as soon as PlayerLoop.running turns false after a
        // command.
        while (PlayerLoop.running && (line = Console.ReadLine ()) != null) {
            Command (line);
        }
        Application.Quit ();
    }

    public static void Command (string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift the arguments. A blank line
        // gives no words and falls to the "" case.
        string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        // Kept so the check after the switch can tell whether this command loaded another scene.
        string level = Application.loadedLevelName;
        switch (w.Length > 0 ? w [0] : "") {
        case "wait":
            // Number parses with the invariant culture, so "0.5" means half a second under any
            // locale. The command expects the seconds as its second word.
            PlayerLoop.Run (Number (w [1]));
            break;
        case "touch":
            // Parsing ignores case, so "began" and "Began" both match the TouchPhase member.
            TouchPhase phase = Enum.Parse<TouchPhase> (w [1], true);
            PlayerLoop.Frame (new[] { new Touch { phase = phase, position = new Vector2 (Number (w [2]), Number (w [3])) } });
            break;
        case "key":
            PlayerLoop.Frame (null, w [1]);
            break;
        case "click":
            // The message is "OnClick" unless a third word names another, for example "click
            // ButtonReplay OnPress".
            Deliver (w, 1, go => go.SendMessage (w.Length > 2 ? w [2] : "OnClick"));
            break;
        case "collide":
            // Takes two names, the object and a tag. The Collision carries the GameObject of the
            // first active object with that tag.
            Deliver (w, 2, go => go.SendMessage ("OnCollisionEnter", new Collision (Tagged (w [2]).gameObject)));
            break;
        case "trigger":
            Deliver (w, 2, go => go.SendMessage ("OnTriggerEnter", Tagged (w [2])));
            break;
        case "show":
            if (w.Length > 1) {
                ShowObject (w [1]);
            } else {
                Show ();
            }
            break;
        case "":
            break;
        default:
            Console.WriteLine ("commands: wait S | touch began|moved|ended|canceled X Y | key escape | click OBJECT [MESSAGE] | collide OBJECT TAG | trigger OBJECT TAG | show [OBJECT]");
            break;
        }
        // A newly loaded scene starts in its first frame, before the player sees it.
        if (Application.loadedLevelName != level) {
            PlayerLoop.Frame ();
        }
    }

    // Sends to the named object, within one frame, once the objects it names are on screen.
    private static void Deliver (string[] w, int names, Action<GameObject> send)
    {
        // The length test makes sure the named words exist: "click" needs 2 words, while "collide"
        // and "trigger" need 3.
        GameObject go = w.Length > names ? Find (w [1], true) : null;
        // && binds tighter than ||, so the tag is only looked up when the command names two
        // things.
        if (go == null || names > 1 && Tagged (w [2]) == null) {
            Console.WriteLine ("nothing active to " + string.Join (" ", w));
            return;
        }
        // The send runs as the frame's third argument, so the message arrives inside that frame.
        PlayerLoop.Frame (null, null, () => send (go));
    }

    private static float Number (string s)
    {
        return float.Parse (s, CultureInfo.InvariantCulture);
    }

    private static GameObject Find (string name, bool activeOnly)
    {
        // The first match in creation order wins. With activeOnly, only an object that is active
        // in its hierarchy matches.
        return Scenes.made.FirstOrDefault (g => g && g.name == name && (g.activeInHierarchy || !activeOnly));
    }

    private static Collider Tagged (string tag)
    {
        // Gives null when no active object has the tag, and also when that object has no Collider.
        GameObject go = Scenes.made.FirstOrDefault (g => g && g.tag == tag && g.activeInHierarchy);
        return go ? go.GetComponent<Collider> () : null;
    }

    // The screen: the level, then each active object (children in brackets) with its label's text and
    // the HUD messages.
    public static void Show ()
    {
        Console.WriteLine ("level " + Application.loadedLevelName);
        // Only root objects are listed here. Describe then walks their children.
        foreach (GameObject go in Scenes.made.Where (g => g && g.activeInHierarchy && g.transform.parent == null)) {
            Console.WriteLine ("  " + Describe (go));
        }
    }

    private static string Describe (GameObject go)
    {
        string text = go.name;
        UILabel label = go.GetComponent<UILabel> ();
        HUDText hud = go.GetComponent<HUDText> ();
        if (label) {
            text += " \"" + label.text + "\"";
        }
        if (hud) {
            text += " " + string.Join (" ", hud.messages.Select (m => "\"" + m + "\""));
        }
        // Recurses through active children only, so an inactive child hides its whole subtree. For
        // example, PanelGameOver [GameOverScore "", GameOverBestScore "", ButtonGameCenter, ...].
        string[] children = go.transform.Cast<Transform> ().Where (t => t.gameObject.activeInHierarchy).Select (t => Describe (t.gameObject)).ToArray ();
        return children.Length > 0 ? text + " [" + string.Join (", ", children) + "]" : text;
    }

    private static void ShowObject (string name)
    {
        // An active object is preferred; otherwise an inactive one of the same name is used, so
        // hidden panels can still be inspected.
        GameObject go = Find (name, true) ?? Find (name, false);
        if (go == null) {
            Console.WriteLine ("no object " + name);
            return;
        }
        Rigidbody body = go.GetComponent<Rigidbody> ();
        // Falls back to the first child renderer. The Ball, for instance, has its MeshRenderer on
        // the child BallRenderer.
        Renderer renderer = go.renderer ?? go.transform.Cast<Transform> ().Select (t => t.gameObject.renderer).FirstOrDefault (r => r);
        // Velocity is printed only when the object has a Rigidbody.
        Console.WriteLine (name + " position " + go.transform.position + " rotation " + go.transform.eulerAngles
            + (body ? " velocity " + body.velocity + (body.isKinematic ? " kinematic" : "") : "")
            + " active " + go.activeInHierarchy + (renderer ? " renderer " + (renderer.enabled ? "on" : "off") : ""));
    }
}
