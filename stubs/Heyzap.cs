// Stand-in for the Heyzap leaderboard service (not its code): keeps the best score of each board in
// memory and prints what is submitted and shown.
using System.Collections.Generic;
using UnityEngine;

public static class Heyzap
{
    public static Dictionary<string, int> boards = new Dictionary<string, int> ();

    public static void submitScore (int score, string shown, string board)
    {
        Debug.Log ("Heyzap: score " + shown + " submitted to board " + board);
        if (!boards.TryGetValue (board, out int best) || score > best) {
            boards [board] = score;
        }
    }

    public static void showLeaderboards (string board)
    {
        Debug.Log ("Heyzap: leaderboard " + board + (boards.TryGetValue (board, out int best) ? ", best " + best : ", no score yet"));
    }
}
