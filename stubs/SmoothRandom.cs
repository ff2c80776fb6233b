// Stand-in for the SmoothRandom helper script (not its code): smooth noise in -1..1 that changes with
// Time.time at the given speed.
using System;
using UnityEngine;

public static class SmoothRandom
{
    public static Vector3 GetVector3 (float speed)
    {
        float t = Time.time * speed;
        return new Vector3 (Noise (t, 1), Noise (t, 2), Noise (t, 3));
    }

    // Random values at whole steps of t, eased from one to the next.
    private static float Noise (float t, int seed)
    {
        int step = (int)Math.Floor (t);
        float f = t - step;
        float a = Lattice (step, seed), b = Lattice (step + 1, seed);
        return a + (b - a) * f * f * (3 - 2 * f);
    }

    private static float Lattice (int step, int seed)
    {
        return (float)new System.Random (step * 7919 + seed * 104729).NextDouble () * 2 - 1;
    }
}
