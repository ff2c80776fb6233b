/*
 * Plays each scene through the shared loader and host commands, then checks game state, labels,
 * bodies, saved prefs and recorded leaderboard scores. Most tests begin with Play, which leaves
 * the menu with one tap. After that they send triggers, collisions, clicks and keys, and run the
 * loop for set seconds when timed effects must finish. PlayerPrefs live in memory for the whole
 * run and are never cleared between tests, so tests that read a best score set its key first.
 */
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    // Loads the scene and taps to start a game.
    private static void Play (string scene)
    {
        // Load has already run one frame, so Start has run on the scene's scripts before the tap
        // arrives.
        Load (scene);
        // A single Began touch with no move is enough to leave the menu.
        Do ("touch began 100 100");
    }

    [Fact]
    public void G1_AttractModeShowsTapToPlayAndRunsTheDemo ()
    {
        Load ("GameLevel1");
        // The position is read after the first frame so the demo's movement can be measured
        // against it.
        Vector3 player = Obj ("Player").transform.position;
        Assert.Equal (EGAMESTATE.MENU, Game.gameState);
        Assert.True (Active ("LabelTapToPlay"));
        Assert.False (Active ("BallRenderer"));
        Assert.False (Active ("PanelInGame"));
        Assert.True (Active ("HudCurrentScore"));
        Assert.False (Active ("HudWindForce"));
        // Run rounds 1.3 s to 78 frames. By then the demo must have released the menu ball from
        // kinematic and moved the player.
        PlayerLoop.Run (1.3f);
        Assert.False (Get<Rigidbody> ("MenuKickBall").isKinematic);
        Assert.NotEqual (player, Obj ("Player").transform.position);
    }

    [Fact]
    public void G2_ATouchStartsANewGame ()
    {
        Play ("GameLevel1");
        Assert.Equal (EGAMESTATE.INGAME, Game.gameState);
        Assert.Equal (2, Game.kickLeft);
        Assert.Equal ("2", Text ("KickLeft"));
        Assert.Contains ("YOU HAVE 2 KICKS", Get<HUDText> ("HudMessage").messages);
        Assert.True (Game.audioHorn.isPlaying);
        Assert.True (Get<Rigidbody> ("MenuKickBall").isKinematic);
        Assert.True (Game.ballScript.playerCanShoot);
        Assert.False (Active ("LabelTapToPlay"));
        Assert.True (Active ("BallRenderer"));
        Assert.True (Active ("HudWindForce"));
        // Exactly one arrow is active, and it is the right arrow only when windForce is positive.
        Assert.Equal (Game.ballScript.windForce > 0, Active ("WindArrowRight"));
        Assert.NotEqual (Active ("WindArrowLeft"), Active ("WindArrowRight"));
        // Within 0.5 units, the ball stands on the shot spot.
        Near (Obj ("PlayerPosition").transform.position, Obj ("Ball").transform.position, 0.5f);

        // Of the two kicks, this first miss leaves one, which the message announces.
        Do ("trigger Ball GoalDeadZone");
        Assert.Contains ("LAST KICK!", Get<HUDText> ("HudMessage").messages);
    }

    [Theory]
    [InlineData ("GameLevel1", 2, "r9")]
    [InlineData ("GameLevel1B", 12, "Wq2")]
    [InlineData ("GameLevel2", 4, "r7")]
    [InlineData ("GameLevel2B", 8, "Wqk")]
    [InlineData ("GameLevel3", 6, "rV")]
    [InlineData ("GameLevel3B", 4, "Wq4")]
    [InlineData ("GameLevel4", 3, "rC")]
    public void EachLevelAndModeHasItsKicksAndItsLeaderboard (string scene, int kicks, string board)
    {
        // For example, GameLevel1B starts with 12 kicks. Eleven misses keep the game running with
        // no score sent, and the twelfth ends it and records 0 under the board key.
        Play (scene);
        Assert.Equal (kicks, Game.kickLeft);
        for (int i = 1; i < kicks; i++) {
            Do ("trigger Ball GoalDeadZone");
        }
        Assert.Equal (EGAMESTATE.INGAME, Game.gameState);
        Assert.Empty (Heyzap.boards);
        Do ("trigger Ball GoalDeadZone");
        Assert.Equal (EGAMESTATE.GAMEOVER, Game.gameState);
        Assert.Equal (0, Heyzap.boards [board]);
    }

    [Fact]
    public void G3_ASwipeKicksTheBallAndTheWindPushesIt ()
    {
        Play ("GameLevel1");
        Transform ball = Obj ("Ball").transform, camera = Obj ("MainCamera").transform;
        Quaternion cameraBefore = camera.rotation;
        int kicks = Game.scoreTotalKicksRugby;
        Swipe (30);
        Rigidbody body = Get<Rigidbody> ("Ball");
        // Rotating the velocity by the inverse of the ball's rotation gives it in the ball's own
        // frame, which is what a 30-pixel sideways swipe is expected to yield.
        Near (new Vector3 (1.8f, 16, 14), Quaternion.Inverse (ball.rotation) * body.velocity);
        Assert.Equal (kicks + 1, Game.scoreTotalKicksRugby);
        Assert.False (Game.ballScript.playerCanShoot);
        Assert.Equal ("Kick", Get<AudioSource> ("Ball").clip.name);
        Assert.True (Get<AudioSource> ("Ball").isPlaying);
        Assert.True (Active ("BallShadow"));
        Assert.True (Active ("BallTrail"));

        // The sideways axis is taken at the kick, before the run can turn the ball.
        Vector3 side = ball.rotation * new Vector3 (1, 0, 0);
        // Six frames are exactly 0.1 s, and that is always exactly five fixed steps of 0.02 s,
        // whatever frame count came before. So the wind adds windForce times 0.02 to the sideways
        // speed five times, checked to three decimals.
        PlayerLoop.Run (0.1f);
        float sideways = side.x * body.velocity.x + side.y * body.velocity.y + side.z * body.velocity.z;
        Assert.Equal (1.8f + 5 * Game.ballScript.windForce * 0.02f, sideways, 3);
        Assert.NotEqual (cameraBefore, camera.rotation);
    }

    [Fact]
    public void ASwipeTooShortOrNeverArmedKicksNothing ()
    {
        Play ("GameLevel1");
        // In the first gesture the opening move is only 5 pixels. In the second the opening move
        // matches Swipe's 50, but the release comes 5 pixels later instead of going on to y 250.
        // Neither may kick the ball.
        Do ("touch began 100 100", "touch moved 100 105", "touch moved 100 400", "touch ended 100 400");
        Assert.True (Game.ballScript.playerCanShoot);
        Do ("touch began 100 100", "touch moved 100 150", "touch moved 105 155", "touch ended 105 155");
        Assert.True (Game.ballScript.playerCanShoot);
        Assert.True (Get<Rigidbody> ("Ball").isKinematic);
    }

    [Fact]
    public void G4_ATargetHitScoresWhenTheKickSettles ()
    {
        Play ("GameLevel1");
        Do ("trigger Ball GoalTarget");
        Assert.True (Get<MeshRenderer> ("Target").enabled);
        Assert.True (Game.ballScript.playerHitTheGoalSound.isPlaying);
        // A target hit shows exactly one of four praise messages.
        Assert.Single (Get<HUDText> ("HudMessage").messages, m => m == "GREAT SHOT" || m == "YOU ROCKS" || m == "AWESOME" || m == "STUNNING");
        int success = Game.scoreSuccessKicksRugby;
        // The hit scores only when the dead zone settles the kick. kickLeft stays at 2, so a
        // scoring kick does not use one up.
        Do ("trigger Ball GoalDeadZone");
        Assert.Equal (1, Game.scoreCurrent);
        Assert.Equal (2, Game.kickLeft);
        Assert.Equal (success + 1, Game.scoreSuccessKicksRugby);
        Assert.Equal ("1", Text ("CurrentScore"));
        Assert.True (Game.ballScript.playerCanShoot);
    }

    [Theory]
    [InlineData ("GameLevel1B", "collide Ball GoalCorner", 1)]
    [InlineData ("GameLevel1B", "trigger Ball GoalTarget", 0)]
    [InlineData ("GameLevel1", "collide Ball GoalCorner", 0)]
    [InlineData ("GameLevel1", "trigger Ball GoalTarget;trigger Ball GoalMissTarget", 0)]
    public void PostModeScoresOnAPostAndTheOtherModeOnATarget (string scene, string commands, int score)
    {
        Play (scene);
        // A row can hold several commands split at ';'. The last row hits the target and then the
        // miss target, and expects no score.
        Do (commands.Split (';'));
        Do ("trigger Ball GoalDeadZone");
        Assert.Equal (score, Game.scoreCurrent);
    }

    [Theory]
    [InlineData ("GameLevel3", true)]
    [InlineData ("GameLevel3B", false)]
    public void AMissMovesToANewShotInArrowModeAndStaysInPostMode (string scene, bool newShot)
    {
        Play (scene);
        // The label is overwritten so the test can see whether the miss set up a new shot that
        // rewrote it.
        Game.hudTextWindForce.text = "unchanged";
        Vector3 spot = Obj ("PlayerPosition").transform.position;
        int kicks = Game.kickLeft;
        Do ("trigger Ball GoalDeadZone");
        Assert.Equal (kicks - 1, Game.kickLeft);
        Assert.True (Game.ballScript.playerCanShoot);
        Assert.Equal (newShot, Text ("WindForce") != "unchanged");
        if (!newShot) {
            Assert.Equal (spot, Obj ("PlayerPosition").transform.position);
        }
    }

    [Fact]
    public void G5_TheLastMissEndsTheGameAndSavesAndSubmits ()
    {
        // Both keys are reset because prefs carry over from earlier tests.
        PlayerPrefs.SetInt ("PlayerBestScore", 0);
        PlayerPrefs.SetInt ("PlayerTotalKicksRugby", 0);
        Play ("GameLevel1");
        Swipe (0);
        // The hit does not use a kick, so three kicks are counted in all: the hit and two misses.
        // That is why the total saved is 3 and the score is 1.
        Do ("trigger Ball GoalTarget", "trigger Ball GoalDeadZone");
        Swipe (0);
        Do ("trigger Ball GoalDeadZone");
        Swipe (0);
        Do ("trigger Ball GoalDeadZone");
        Assert.Equal (EGAMESTATE.GAMEOVER, Game.gameState);
        Assert.True (Active ("PanelGameOver"));
        Assert.False (Active ("PanelInGame"));
        Assert.Equal ("1", Text ("GameOverScore"));
        Assert.True (Get<Rigidbody> ("Ball").isKinematic);
        Assert.Equal (1, Heyzap.boards ["r9"]);
        Assert.Equal (1, PlayerPrefs.GetInt ("PlayerBestScore"));
        Assert.Equal (3, PlayerPrefs.GetInt ("PlayerTotalKicksRugby"));
        // The log holds everything written to the console, because GameTest redirected it.
        Assert.Contains ("Ad: interstitial OnGameOverLevelRugby asked for", log.ToString ());
        Assert.True (Active ("HudCurrentScore"));
        Assert.False (Active ("HudWindForce"));
    }

    [Theory]
    [InlineData ("GameLevel1", "PlayerBestScore", "click ButtonPlayRugbyball", "BestScore")]
    [InlineData ("GameLevel1B", "PlayerBestScoreModePost", "click ButtonPlayRugbyball", "BestScoreModePost")]
    [InlineData ("GameLevel2", "PlayerBestScoreWatermelon", "click ButtonPlayWatermelon", "BestScore")]
    [InlineData ("GameLevel2B", "PlayerBestScoreWatermelonModePost", "click ButtonPlayWatermelon", "BestScoreModePost")]
    [InlineData ("GameLevel3", "PlayerBestScoreCrateWood", "click MenuController ClickButtonCrateMode", "BestScore")]
    [InlineData ("GameLevel3B", "PlayerBestScoreCrateWoodModePost", "click MenuController ClickButtonCrateMode", "BestScoreModePost")]
    [InlineData ("GameLevel4", "PlayerBestScoreHalloween", "click ButtonPlayHalloween", "BestScore")]
    public void EachLevelAndModeReadsAndSavesItsOwnBestShownOnItsMenuPanel (string scene, string key, string level, string label)
    {
        PlayerPrefs.SetInt (key, 2);
        Play (scene);
        Assert.Equal ("2", Text ("BestScore"));
        // Post mode scores on a post collision and the other mode on a target trigger. Three hits
        // beat the preset best of 2, and escape saves the new best before the menu.
        string hit = Game.gameMode == EGAMEMODE.POST ? "collide Ball GoalCorner" : "trigger Ball GoalTarget";
        for (int i = 0; i < 3; i++) {
            Do (hit, "trigger Ball GoalDeadZone");
        }
        Do ("key escape");
        Assert.Equal (3, PlayerPrefs.GetInt (key));
        // On the menu, the play button and the level's button open the panel whose label shows
        // that level's best.
        Do ("click MenuController ClickButtonPlay", level);
        Assert.Equal ("3", Text (label));
    }

    [Fact]
    public void AHalloweenPostBestIsSavedUnderThePostKeyThatItIsReadFrom ()
    {
        PlayerPrefs.SetInt ("PlayerBestScoreHalloween", 5);
        PlayerPrefs.SetInt ("PlayerBestScoreHalloweenModePost", 0);
        // PlayerLoop.Load is called directly so no frame runs, and Start is not sent, before
        // gameMode is forced to POST.
        PlayerLoop.Load ("GameLevel4");
        Game.gameMode = EGAMEMODE.POST;
        Do ("touch began 100 100", "collide Ball GoalCorner", "trigger Ball GoalDeadZone", "key escape");
        Assert.Equal (1, PlayerPrefs.GetInt ("PlayerBestScoreHalloweenModePost"));
        Assert.Equal (5, PlayerPrefs.GetInt ("PlayerBestScoreHalloween"));
    }

    [Fact]
    public void G6_ReplayQuitAndBack ()
    {
        PlayerPrefs.SetInt ("PlayerBestScore", 0);
        Play ("GameLevel1");
        // The first dead zone settles the hit (score 1, kicks still 2), and the next two misses
        // use up both kicks.
        Do ("trigger Ball GoalTarget", "trigger Ball GoalDeadZone", "trigger Ball GoalDeadZone", "trigger Ball GoalDeadZone");
        Assert.Equal (EGAMESTATE.GAMEOVER, Game.gameState);
        Do ("click ButtonReplay");
        Assert.Equal (EGAMESTATE.INGAME, Game.gameState);
        Assert.Equal (2, Game.kickLeft);
        Assert.Equal (0, Game.scoreCurrent);
        Assert.False (Active ("PanelGameOver"));
        Assert.True (Active ("PanelInGame"));
        // Two misses end the replayed game, and the quit button's level load takes effect at the
        // end of its frame.
        Do ("trigger Ball GoalDeadZone", "trigger Ball GoalDeadZone", "click ButtonQuitGame");
        Assert.Equal ("Menu", Application.loadedLevelName);

        PlayerPrefs.SetInt ("PlayerBestScore", 0);
        Play ("GameLevel1");
        // Escape mid-game still saves the best of 1 before returning to the menu.
        Do ("trigger Ball GoalTarget", "trigger Ball GoalDeadZone", "key escape");
        Assert.Equal ("Menu", Application.loadedLevelName);
        Assert.Equal (1, PlayerPrefs.GetInt ("PlayerBestScore"));
    }

    [Fact]
    public void G7_WatermelonAndCrateBurstOnAPostAndArePutBack ()
    {
        Play ("GameLevel2");
        Swipe (0);
        Do ("collide Ball GoalCorner");
        Rigidbody piece = Get<Rigidbody> ("WatermelonBurstPart1");
        Assert.False (piece.isKinematic);
        Assert.False (Get<Rigidbody> ("WatermelonBurstPart4").isKinematic);
        Assert.NotEqual (Vector3.zero, piece.velocity);
        Assert.True (Get<ParticleEmitter> ("WatermelonSplatter").emit);
        Assert.False (Get<MeshRenderer> ("BallRenderer").enabled);
        Assert.False (Active ("BallShadow"));
        // After 36 frames the splatter has stopped. After 42 more (1.3 s in all) the pieces are
        // kinematic again and back at their start markers.
        PlayerLoop.Run (0.6f);
        Assert.False (Get<ParticleEmitter> ("WatermelonSplatter").emit);
        PlayerLoop.Run (0.7f);
        Assert.True (piece.isKinematic);
        Near (Obj ("WatermelonBurstPartStart1").transform.position, piece.transform.position);

        Play ("GameLevel3");
        Swipe (0);
        Do ("collide Ball GoalCorner");
        piece = Get<Rigidbody> ("CrateWoodBurstPart1");
        Assert.False (piece.isKinematic);
        Assert.False (Get<Rigidbody> ("CrateWoodBurstPart12").isKinematic);
        Assert.NotEqual (Vector3.zero, piece.velocity);
        // The crate's pieces must be back within 1.1 s, and the crate burst itself must stand at
        // (0, 0, -10).
        PlayerLoop.Run (1.1f);
        Assert.True (Get<Rigidbody> ("CrateWoodBurstPart12").isKinematic);
        Near (Obj ("CrateWoodBurstPartStart1").transform.position, piece.transform.position);
        Near (new Vector3 (0, 0, -10), Obj ("CrateWoodBurst").transform.position);
    }

    [Fact]
    public void G8_TheTargetMarkerPopsAndShrinksAndThePostHighlightsBlink ()
    {
        Play ("GameLevel1");
        Renderer highlight = Get<Renderer> ("PostHighlightLeft");
        Assert.True (highlight.enabled);
        Do ("trigger Ball GoalTarget");
        Transform target = Obj ("Target").transform;
        Assert.True (target.gameObject.GetComponent<Renderer> ().enabled);
        Assert.True (target.gameObject.GetComponent<AudioSource> ().isPlaying);
        // Half a second after the hit the marker is at full scale. By 1.1 s it has shrunk to zero
        // and is hidden, with the post highlight off.
        PlayerLoop.Run (0.5f);
        Near (Vector3.one, target.localScale);
        PlayerLoop.Run (0.6f);
        Near (Vector3.zero, target.localScale);
        Assert.False (target.gameObject.GetComponent<Renderer> ().enabled);
        Assert.False (highlight.enabled);
        // By 2.0 s in all, the highlight is shown again.
        PlayerLoop.Run (0.9f);
        Assert.True (highlight.enabled);
    }
}
