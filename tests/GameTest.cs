/*
 * Gives every test one engine and one set of scene builders: the static constructor registers the
 * builders once, and each test's constructor sends console output to a fresh log and clears
 * Heyzap.boards. The helpers then load a level, pass text commands to Host.Command, and find
 * objects through Scenes.made. Engine state is not reset between tests, so a test must load a
 * level before it inspects anything.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the scenes as the example does: its builders, its player loop and its commands.
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter ();

    static GameTest ()
    {
        Scenes.Register ();
    }

    protected GameTest ()
    {
        Console.SetOut (log);
        Heyzap.boards.Clear ();
    }

    protected static void Load (string level, PlatformController.PLATFORM platform = PlatformController.PLATFORM.GOOGLEPLAY)
    {
        PlayerLoop.Load (level);
        // The platform is set after Load has sent Awake and OnEnable but before the first Frame
        // sends Start, so Start sees the platform chosen here.
        if (PlatformController.instance) {
            PlatformController.instance.platform = platform;
        }
        PlayerLoop.Frame ();
    }

    protected static void Do (params string[] commands)
    {
        foreach (string command in commands) {
            Host.Command (command);
        }
    }

    // A swipe up, then sideways by dx, then release.
    protected static void Swipe (float dx)
    {
        // With dx 30 the touch goes from (100, 100) to (100, 150), then to (130, 250), and is
        // released at (130, 250).
        Do ("touch began 100 100", "touch moved 100 150", "touch moved " + (100 + dx) + " 250", "touch ended " + (100 + dx) + " 250");
    }

    protected static GameObject Obj (string name)
    {
        // A name can belong to several made objects. Destroyed ones fail the g test, and active
        // ones sort first because false orders before true. First throws if no live object has the
        // name.
        return Scenes.made.Where (g => g && g.name == name).OrderBy (g => !g.activeInHierarchy).First ();
    }

    protected static T Get<T> (string name) where T : Component
    {
        return Obj (name).GetComponent<T> ();
    }

    protected static bool Active (string name)
    {
        return Obj (name).activeInHierarchy;
    }

    protected static string Text (string label)
    {
        return Get<UILabel> (label).text;
    }

    protected static GoalGameController Game { get { return GoalGameController.instance; } }

    protected static void Near (Vector3 expected, Vector3 actual, float within = 0.01f)
    {
        Assert.True ((expected - actual).magnitude < within, "expected " + expected + ", got " + actual);
    }
}
