/*
 * Drives the Menu scene through the GameTest harness and checks the results. Each test loads the
 * scene, sometimes after seeding PlayerPrefs or choosing a platform. It then advances simulated
 * time with PlayerLoop.Run, sends scripted clicks, keys, triggers and collisions through Do, and
 * checks object activity, label text, transforms, the loaded scene name and the shared log. Side
 * effects such as analytics events, ads, URL opens and service calls are checked as lines in that
 * log. PlayerPrefs values are set before Load, so the menu built by Load already has them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void M1_CameraTourVisitsEachSpotLookingAtTheGoalAndPausesThere ()
    {
        Load ("Menu");
        Transform player = Obj ("Player").transform;
        Vector3 head = Obj ("GoalHead").transform.position;
        // After 9.6 simulated seconds the camera is expected to be at the first spot.
        PlayerLoop.Run (9.6f);
        Near (Obj ("MenuSpot1").transform.position, player.position);
        // Both vectors have unit length, so Near compares only direction: the camera's forward
        // axis against the line from the camera to the goal head.
        Vector3 look = player.rotation * Vector3.forward, toHead = (head - player.position).normalized;
        Near (toHead, look);
        // Half a second later it is still at spot 1, which is the pause. At 12.9 seconds in total
        // it should have reached spot 2.
        PlayerLoop.Run (0.5f);
        Near (Obj ("MenuSpot1").transform.position, player.position);
        PlayerLoop.Run (2.8f);
        Near (Obj ("MenuSpot2").transform.position, player.position);
    }

    [Fact]
    public void M2_MainMenuShowsHeyzapHidesGameCenterAndShowsTheStarByItsCounter ()
    {
        PlayerPrefs.SetInt ("PlayerBestScore", 5);
        PlayerPrefs.SetInt ("CounterMoreGamesStar", 0);
        Load ("Menu");
        Assert.True (Active ("PanelMainMenu"));
        Assert.True (Active ("ButtonRateMe"));
        Assert.True (Active ("ButtonHeyzap"));
        Assert.False (Active ("ButtonGameCenter"));
        Assert.True (Active ("ButtonMoreGamesStar"));
        // Every Load adds one to the counter. The first load read 0 and showed the star. Loads
        // that read 1 to 14 hide it, and the load that reads 15 shows it again, so only the 15th
        // extra visit is expected to be true.
        for (int visit = 1; visit <= 15; visit++) {
            Load ("Menu");
            Assert.Equal (visit == 15, Active ("ButtonMoreGamesStar"));
        }

        // A counter of 3 hides the star, and the load stores 4.
        PlayerPrefs.SetInt ("CounterMoreGamesStar", 3);
        Load ("Menu");
        Assert.False (Active ("ButtonMoreGamesStar"));
        Assert.Equal (4, PlayerPrefs.GetInt ("CounterMoreGamesStar"));
    }

    [Theory]
    [InlineData (4, PlatformController.PLATFORM.GOOGLEPLAY, false, true)]
    [InlineData (5, PlatformController.PLATFORM.GOOGLEPLAY, true, true)]
    [InlineData (5, PlatformController.PLATFORM.AMAZON, false, false)]
    public void RateMeNeedsABestOfFiveAndAmazonHidesRateMeAndMoreGames (int best, PlatformController.PLATFORM platform, bool rateMe, bool moreGames)
    {
        PlayerPrefs.SetInt ("PlayerBestScore", best);
        Load ("Menu", platform);
        Assert.Equal (rateMe, Active ("ButtonRateMe"));
        Assert.Equal (moreGames, Active ("ButtonMoreGames"));
    }

    [Fact]
    public void M3_LevelAndModePanelsShowTheSavedBestScores ()
    {
        PlayerPrefs.SetInt ("PlayerBestScoreWatermelon", 7);
        PlayerPrefs.SetInt ("PlayerBestScoreWatermelonModePost", 9);
        PlayerPrefs.SetInt ("PlayerBestScoreCrateWood", 2);
        Load ("Menu");
        Do ("click MenuController ClickButtonPlay");
        Assert.True (Active ("PanelLevelSelection"));
        Assert.False (Active ("PanelMainMenu"));
        Assert.Contains ("Ad: menu interstitial", log.ToString ());

        Do ("click ButtonPlayWatermelon");
        Assert.Contains ("Analytics: ClickButtonWatermelonMode", log.ToString ());
        Assert.True (Active ("PanelWatermelonMode"));
        Assert.False (Active ("PanelLevelSelection"));
        // The single BestScore label is filled per mode: 7 for Watermelon here and 2 for the crate
        // mode below.
        Assert.Equal ("7", Text ("BestScore"));
        Assert.Equal ("9", Text ("BestScoreModePost"));

        Do ("click ButtonQuitModeSelection");
        Assert.False (Active ("PanelWatermelonMode"));
        Assert.True (Active ("PanelLevelSelection"));

        Do ("click MenuController ClickButtonCrateMode");
        Assert.True (Active ("PanelCrateMode"));
        Assert.Equal ("2", Text ("BestScore"));

        // Do runs its steps in order, so the mode panel closes before going back to the main menu.
        Do ("click ButtonQuitModeSelection", "click MenuController ClickButtonBackToMainMenu");
        Assert.True (Active ("PanelMainMenu"));
        Assert.False (Active ("PanelLevelSelection"));
    }

    [Theory]
    [InlineData ("click ButtonPlayRugbyball", "ButtonPlayModeArrow", "GameLevel1", "ClickButtonPlayRugbyballModeNormal")]
    [InlineData ("click ButtonPlayRugbyball", "ButtonPlayModePost", "GameLevel1B", "ClickButtonPlayRugbyballModePost")]
    [InlineData ("click ButtonPlayWatermelon", "ButtonPlayModeArrow", "GameLevel2", "ClickButtonPlayWatermelonModeNormal")]
    [InlineData ("click ButtonPlayWatermelon", "ButtonPlayModePost", "GameLevel2B", "ClickButtonPlayWatermelonModePost")]
    [InlineData ("click MenuController ClickButtonCrateMode", "ButtonPlayModeArrow", "GameLevel3", "ClickButtonPlayCrateModeNormal")]
    [InlineData ("click MenuController ClickButtonCrateMode", "ButtonPlayModePost", "GameLevel3B", "ClickButtonPlayCrateModePost")]
    [InlineData ("click ButtonPlayHalloween", "ButtonPlayModeArrow", "GameLevel4", "ClickButtonPlayHalloweenMode")]
    public void M4_EachModeButtonLoadsItsLevel (string level, string mode, string scene, string analytics)
    {
        Load ("Menu");
        // The steps open level selection, pick the ball, then pick the arrow or post variant. The
        // post variant loads the level scene with the "B" suffix.
        Do ("click MenuController ClickButtonPlay", level, "click " + mode);
        Assert.Equal (scene, Application.loadedLevelName);
        Assert.Contains ("Analytics: " + analytics, log.ToString ());
        // The game state is still expected to be MENU straight after the level scene loads.
        Assert.Equal (EGAMESTATE.MENU, Game.gameState);
    }

    [Fact]
    public void M5_RateMeMoreGamesAndLeaderboards ()
    {
        PlayerPrefs.SetInt ("PlayerBestScore", 5);
        Load ("Menu");
        Do ("click ButtonRateMe", "click MenuController ClickButtonMoreGames", "click MenuController ClickButtonHeyzap");
        string said = log.ToString ();
        Assert.Contains ("Analytics: ClickButtonRateMe", said);
        Assert.Contains ("OpenURL market://details?id=", said);
        Assert.Contains ("Analytics: ClickButtonMoreGames", said);
        // The More Games click is checked through the PlayHaven line, and the leaderboard request
        // through the Heyzap line.
        Assert.Contains ("PlayHaven: more games requested", said);
        Assert.Contains ("Heyzap: leaderboard r9", said);
    }

    [Fact]
    public void M6_EscapeQuitsTheApplication ()
    {
        Load ("Menu");
        Do ("key escape");
        // On the menu, Escape stops the player loop, which stands for quitting the application.
        Assert.False (PlayerLoop.running);
    }

    [Fact]
    public void M7_DemoBallsKickOnALoopAndTheWatermelonBreaksOnAPost ()
    {
        Load ("Menu");
        Rigidbody rugby = Get<Rigidbody> ("MenuKickRugbyBall");
        // 2.9 seconds is enough for the demo kick: the ball is no longer kinematic and moves
        // toward positive z.
        PlayerLoop.Run (2.9f);
        Assert.False (rugby.isKinematic);
        Assert.True (rugby.velocity.z > 0);
        // Entering the goal dead zone makes the ball kinematic again and puts it back at its start
        // marker. After another 2.9 seconds it is kicked again.
        Do ("trigger MenuKickRugbyBall GoalDeadZone");
        Assert.True (rugby.isKinematic);
        Near (Obj ("MenuKickRugbyBallStart").transform.position, rugby.transform.position);
        PlayerLoop.Run (2.9f);
        Assert.False (rugby.isKinematic);

        // Hitting the goal corner bursts the watermelon: a burst piece becomes physical and the
        // whole-melon renderer is turned off.
        Do ("collide MenuKickWatermelon GoalCorner");
        Assert.False (Get<Rigidbody> ("WatermelonBurstPart1").isKinematic);
        Assert.False (Get<MeshRenderer> ("MenuKickWatermelonRenderer").enabled);
    }

    [Fact]
    public void M8_RotatingBallFloatingLogoHalloweenButtonAndOnePlatformController ()
    {
        Load ("Menu");
        PlayerLoop.Run (1);
        // The 88 to 92 range leaves room for frame-step error around 90 degrees on z after one
        // second.
        Assert.InRange (Obj ("MenuRotateBall").transform.eulerAngles.z, 88f, 92f);

        Transform logo = Obj ("FloatingLogo").transform;
        Vector3 start = logo.position;
        // The logo stays put until StartFloating is called.
        PlayerLoop.Run (3);
        Assert.Equal (start, logo.position);
        Do ("click FloatingLogo StartFloating");
        PlayerLoop.Run (5);
        Assert.Equal (start.x, logo.position.x);
        Assert.Equal (start.y, logo.position.y);
        Assert.NotEqual (start.z, logo.position.z);
        // Floating moves the logo only along z, and by less than 0.2 either way.
        Assert.InRange (logo.position.z, start.z - 0.2f, start.z + 0.2f);

        // The flag is set before level selection opens, so the Halloween button is already hidden
        // when the panel appears.
        Get<ButtonPlayHalloween> ("ButtonPlayHalloween").gameModeEnable = false;
        Do ("click MenuController ClickButtonPlay");
        Assert.False (Active ("ButtonPlayHalloween"));
        Assert.True (Active ("ButtonPlayRugbyball"));

        // Inside a game level, Escape returns to the Menu scene instead of quitting.
        Do ("click ButtonPlayRugbyball", "click ButtonPlayModeArrow", "key escape");
        Assert.Equal ("Menu", Application.loadedLevelName);
        // After going back to the menu, exactly one created object carries a PlatformController.
        // The target frame rate is expected to be 60.
        Assert.Single (Scenes.made, g => g && g.GetComponent<PlatformController> ());
        Assert.Equal (60, Application.targetFrameRate);
    }
}
