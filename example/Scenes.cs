// The engine's scene part, done by the host: builds the Menu scene and the seven game scenes with the
// game's own scripts and wires every field that they read, as Unity's scene files would. Art is a
// plain placeholder object with a MeshRenderer.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    // Every object the scenes made, for the host's commands to find by name.
    public static List<GameObject> made = new List<GameObject> ();
    /// <summary>
    /// Services sets this for each scene, and Sound attaches to it, so a scene builder must call
    /// Services before any Sound.
    /// </summary>
    private static GameObject sounds;

    public static void Register ()
    {
        // Menu gets its own builder. Each Game call below wraps a lambda and registers it under
        // its scene name.
        PlayerLoop.Register ("Menu", Menu);
        // The B scenes use POST mode. GameLevel4 has ARROW only, which matches ModePanel giving
        // halloween no post button.
        Game ("GameLevel1", EGAMELEVEL.RUGBY, EGAMEMODE.ARROW, EBALLTYPE.DEFAULT);
        Game ("GameLevel1B", EGAMELEVEL.RUGBY, EGAMEMODE.POST, EBALLTYPE.DEFAULT);
        Game ("GameLevel2", EGAMELEVEL.WATERMELON, EGAMEMODE.ARROW, EBALLTYPE.WATERMELON);
        Game ("GameLevel2B", EGAMELEVEL.WATERMELON, EGAMEMODE.POST, EBALLTYPE.WATERMELON);
        Game ("GameLevel3", EGAMELEVEL.CRATEWOOD, EGAMEMODE.ARROW, EBALLTYPE.CRATEWOOD);
        Game ("GameLevel3B", EGAMELEVEL.CRATEWOOD, EGAMEMODE.POST, EBALLTYPE.CRATEWOOD);
        Game ("GameLevel4", EGAMELEVEL.HALLOWEEN, EGAMEMODE.ARROW, EBALLTYPE.DEFAULT);
    }

    static void Menu ()
    {
        // Created before Services, so it is the first object of the menu scene.
        Add<PlatformController> ("PlatformController").platform = PlatformController.PLATFORM.GOOGLEPLAY;
        Services ();
        MenuController menu = Add<MenuController> ("MenuController");
        // The player stands at (0, 4, -10), and the camera is made as its child.
        menu.player = Make ("Player", null, 0, 4, -10);
        Camera (menu.player.transform);
        menu.goalHead = Goal (false);
        // The menu's nine spots sit at height 4, the same as MenuSpot in the game scenes.
        menu.menuShootPositions = Spots ("MenuSpot", 4);
        menu.audioCrowdAmbience = Sound ();
        menu.playHavenMoreGames = Add<PlayHaven.PlayHavenContentRequester> ("PlayHavenMoreGames");

        Transform main = menu.panelMainMenu = Make ("PanelMainMenu").transform;
        menu.buttonRateMe = Add<ButtonRateMe> ("ButtonRateMe", main).transform;
        menu.buttonGameCenter = Make ("ButtonGameCenter", main).transform;
        menu.buttonHeyzap = Make ("ButtonHeyzap", main).transform;
        menu.buttonMoreGames = Make ("ButtonMoreGames", main).transform;
        menu.buttonMoreGamesStar = Make ("ButtonMoreGamesStar", menu.buttonMoreGames).transform;

        Transform levels = menu.panelLevelSelection = Panel ("PanelLevelSelection");
        Add<ButtonPlayRugbyball> ("ButtonPlayRugbyball", levels);
        Add<ButtonPlayWatermelon> ("ButtonPlayWatermelon", levels);
        Add<ButtonPlayHalloween> ("ButtonPlayHalloween", levels);

        // Each panel hands back its best-score labels. Halloween has no post label, so that out
        // value (null) goes to the discarded local none.
        menu.panelRugbyballMode = ModePanel ("PanelRugbyballMode", EGAMELEVEL.RUGBYBALL, out menu.bestScoreRugby, out menu.bestScoreRugbyModePost);
        menu.panelWatermelonMode = ModePanel ("PanelWatermelonMode", EGAMELEVEL.WATERMELON, out menu.bestScoreWatermelon, out menu.bestScoreWatermelonModePost);
        menu.panelCrateMode = ModePanel ("PanelCrateMode", EGAMELEVEL.CRATEWOOD, out menu.bestScoreCrate, out menu.bestScoreCrateModePost);
        menu.panelHalloweenMode = ModePanel ("PanelHalloweenMode", EGAMELEVEL.HALLOWEEN, out menu.bestScoreHalloween, out UILabel none);

        // The rugby demo gets no burst pieces. The watermelon demo gets its own WatermelonBurst.
        // The x of -3 and 3 keeps the two demos apart.
        DemoBall<MenuKickRugbyBall> ("MenuKickRugbyBall", EBALLTYPE.DEFAULT, null, null, -3);
        DemoBall<MenuKickWatermelon> ("MenuKickWatermelon", EBALLTYPE.WATERMELON, Burst<WatermelonController> ("WatermelonBurst", "watermelon", 4), null, 3);
        Art ("MenuRotateBall", null).gameObject.AddComponent<MenuRotateBall> ().rotateSpeed = 90;
        Art ("FloatingLogo", null, 0, 8, 5).gameObject.AddComponent<Floating> ();
    }

    static void Game (string scene, EGAMELEVEL level, EGAMEMODE mode, EBALLTYPE ballType)
    {
        // The lambda captures level, mode and ballType, so each registered name builds its own
        // variant.
        PlayerLoop.Register (scene, () => {
            // Must come first: Sound, used below, adds to the sounds object that Services creates.
            Services ();
            GoalGameController game = Add<GoalGameController> ("GoalGameController");
            game.gameLevel = level;
            game.gameMode = mode;
            // Only the halloween level adds the Cauldron target to the goal.
            game.goalHead = Goal (level == EGAMELEVEL.HALLOWEEN);
            // The highlights sit at the same positions as GoalPostLeft and GoalPostRight in Goal,
            // (±3, 6, 30).
            game.postHighlightLeft = Art ("PostHighlightLeft", null, -3, 6, 30).gameObject.AddComponent<PostHighlight> ().transform;
            game.postHighlightRight = Art ("PostHighlightRight", null, 3, 6, 30).gameObject.AddComponent<PostHighlight> ().transform;
            // Shooting spots are at ground height 0, while the menu spots are at height 4.
            game.playerShootPositions = Spots ("ShootSpot", 0);
            game.menuShootPositions = Spots ("MenuSpot", 4);
            game.player = Make ("Player", null, 0, 4, -10);
            game.playerPosition = Make ("PlayerPosition", game.player.transform, 0, 0, -10);
            // The game camera follows PlayerPosition rather than Player, as the menu camera does.
            Camera (game.playerPosition.transform);
            game.ballTeeRenderer = Art ("BallTee", game.playerPosition.transform, 0, 0, -10).gameObject;

            // At most one of the two burst controllers exists. DEFAULT balls, used on rugby and
            // halloween, get neither.
            WatermelonController watermelon = ballType == EBALLTYPE.WATERMELON ? Burst<WatermelonController> ("WatermelonBurst", "watermelon", 4) : null;
            CrateWoodController crate = ballType == EBALLTYPE.CRATEWOOD ? Burst<CrateWoodController> ("CrateWoodBurst", "cratepart", 12) : null;
            // Ball reads game.playerPosition and game.goalHead, so it must run after both are set
            // above.
            GoalBallController ball = Ball (game, ballType, watermelon, crate);
            game.ball = ball.gameObject;
            // This is the child BallRenderer object, not the ball's root object.
            game.ballRenderer = ball.ballMeshRenderer.gameObject;

            // Each Hud* object is an empty container under Hud that holds its label. The wind
            // arrows sit under the wind container.
            HudController hud = game.hudController = Add<HudController> ("Hud");
            hud.hudBestScore = Make ("HudBestScore", hud.transform).transform;
            game.hudTextBestScore = Label ("BestScore", hud.hudBestScore);
            hud.hudCurrentScore = Make ("HudCurrentScore", hud.transform).transform;
            game.hudTextCurrentScore = Label ("CurrentScore", hud.hudCurrentScore);
            hud.hudWindForce = Make ("HudWindForce", hud.transform).transform;
            game.hudTextWindForce = Label ("WindForce", hud.hudWindForce);
            game.windArrowLeft = Make ("WindArrowLeft", hud.hudWindForce).transform;
            game.windArrowRight = Make ("WindArrowRight", hud.hudWindForce).transform;
            game.hudMessage = Add<HUDText> ("HudMessage");
            game.labelTapToPlay = Label ("LabelTapToPlay", null, "TAP TO PLAY").gameObject;
            game.audioCrowdAmbience = Sound ();
            game.audioHorn = Sound ();

            game.panelInGame = Make ("PanelInGame").transform;
            game.hudTextKickLeft = Label ("KickLeft", game.panelInGame);
            game.panelGameOver = Make ("PanelGameOver").transform;
            game.panelGameOverCurrentScore = Label ("GameOverScore", game.panelGameOver);
            game.panelGameOverBestScore = Label ("GameOverBestScore", game.panelGameOver);
            game.buttonGameCenter = Make ("ButtonGameCenter", game.panelGameOver).transform;
            Add<ButtonReplay> ("ButtonReplay", game.panelGameOver);
            Add<ButtonQuitGame> ("ButtonQuitGame", game.panelGameOver);

            // The demo ball shares the player ball's burst controllers, not copies of them.
            game.menuKickBallScript = DemoBall<MenuKickBall> ("MenuKickBall", ballType, watermelon, crate, 0);
            // The AudioSource is added before TargetController, so it already exists when that
            // component is added.
            Art ("Target", null, 0, 5, 22).gameObject.AddComponent<AudioSource> ().gameObject.AddComponent<TargetController> ();
        });
    }

    static GoalBallController Ball (GoalGameController game, EBALLTYPE ballType, WatermelonController watermelon, CrateWoodController crate)
    {
        // Kinematic from the start: Rigidbody.Step leaves a kinematic body in place, and its
        // velocity is held at zero.
        GameObject go = Make ("Ball", null, 0, 0.3f, -10);
        go.AddComponent<Rigidbody> ().isKinematic = true;
        go.AddComponent<AudioSource> ();
        GoalBallController ball = go.AddComponent<GoalBallController> ();
        ball.gameController = game;
        ball.ballType = ballType;
        ball.watermelonController = watermelon;
        ball.cratewoodController = crate;
        ball.ballMeshRenderer = Art ("BallRenderer", go.transform, 0, 0.3f, -10);
        // The start position is parented to PlayerPosition, at the same world spot as the ball.
        ball.ballInitialPosition = Make ("BallInitialPosition", game.playerPosition.transform, 0, 0.3f, -10).transform;
        ball.shadow = Art ("BallShadow", null).transform;
        ball.trail = Make ("BallTrail", go.transform, 0, 0.3f, -10).transform;
        ball.kickSounds = new[] { new AudioClip { name = "Kick" } };
        ball.playerHitTheGoalSound = Sound ();
        ball.playerBallBounceSound = Sound ();
        ball.playerMissTheGoalSound = Sound ();
        ball.particleEmitterBallBounce = Add<ParticleEmitter> ("BallBounceFX");
        // The goal is the parent of goalHead, which is the "Goal" object built in Goal.
        ball.goal = game.goalHead.parent.gameObject;
        return ball;
    }

    // A demo object that the menu kicks on a loop: MenuKickBall, MenuKickRugbyBall or MenuKickWatermelon.
    static T DemoBall<T> (string name, EBALLTYPE ballType, WatermelonController watermelon, CrateWoodController crate, float x) where T : MonoBehaviour, new()
    {
        GameObject go = Make (name, null, x, 0.3f, 5);
        go.AddComponent<Rigidbody> ().isKinematic = true;
        T demo = go.AddComponent<T> ();
        Set (demo, "ballType", ballType);
        Set (demo, "watermelonController", watermelon);
        Set (demo, "cratewoodController", crate);
        Set (demo, "ballMeshRenderer", Art (name + "Renderer", go.transform, x, 0.3f, 5));
        Set (demo, "ballInitialPosition", Make (name + "Start", null, x, 0.3f, 5).transform);
        Set (demo, "audioPlayerHitTheGoal", Sound ());
        Set (demo, "playerBallBounceSound", Sound ());
        Set (demo, "playerMissTheGoalSound", Sound ());
        return demo;
    }

    // The pieces of a burst (fields prefix1.. and prefix1InitialPosition..), parked at z -10 as the
    // controllers leave them, each a kinematic body beside its reference transform.
    static T Burst<T> (string name, string prefix, int count) where T : MonoBehaviour, new()
    {
        T burst = Add<T> (name, null, 0, 0, -10);
        for (int i = 1; i <= count; i++) {
            // Pieces sit in rows of four. The column is (i-1)%4, giving x of -0.3, -0.1, 0.1 or
            // 0.3; the row is (i-1)/4, giving y of -0.2, 0 or 0.2. For example, i=6 gives column 1
            // and row 1, so x=-0.1 and y=0. Four watermelon pieces fill one row, and twelve crate
            // parts fill three.
            float x = -0.3f + 0.2f * ((i - 1) % 4), y = -0.2f + 0.2f * ((i - 1) / 4);
            Transform piece = Art (name + "Part" + i, burst.transform, x, y, -9.5f).transform;
            piece.gameObject.AddComponent<Rigidbody> ().isKinematic = true;
            // Fills fields named like "watermelon1" and "watermelon1InitialPosition". A name the
            // controller doesn't declare is skipped.
            Set (burst, prefix + i, piece);
            Set (burst, prefix + i + "InitialPosition", Make (name + "PartStart" + i, burst.transform, x, y, -9.5f).transform);
        }
        if (burst is WatermelonController watermelon) {
            // Only the watermelon controller gets a splatter emitter.
            watermelon.watermelonSplatter = Add<ParticleEmitter> ("WatermelonSplatter").gameObject;
        }
        return burst;
    }

    static void Set (object target, string field, object value)
    {
        // GetField(string) finds public fields only, so a private field, a property or a missing
        // name leaves the target unchanged. A value of the wrong type makes SetValue throw.
        target.GetType ().GetField (field)?.SetValue (target, value);
    }

    // The ad and analytics services, and one object that holds the scene's sounds.
    static void Services ()
    {
        // Both service controllers share the single "Services" object.
        Add<AdController> ("Services").gameObject.AddComponent<AnalyticsController> ();
        // Replaces the previous scene's sound holder, so later Sound calls attach to this scene's
        // object.
        sounds = Make ("Sounds");
    }

    static AudioSource Sound ()
    {
        return sounds.AddComponent<AudioSource> ();
    }

    static void Camera (Transform parent)
    {
        // Placed 2 above and 3 behind its parent. For example, the Player at (0, 4, -10) gives the
        // camera (0, 6, -13).
        GameObject camera = Make ("MainCamera", parent, parent.position.x, parent.position.y + 2, parent.position.z - 3);
        // Camera.main looks for an active object with this tag that also has a Camera.
        camera.tag = "MainCamera";
        camera.AddComponent<UnityEngine.Camera> ();
    }

    // The goal at z 30 with the tagged objects that the host reports the ball meeting; returns its head.
    static Transform Goal (bool cauldron)
    {
        Transform goal = Make ("Goal", null, 0, 0, 30).transform;
        // These tags are the ones "collide" and "trigger" name. Each object gets a Collider
        // because Host.Tagged returns the tagged object's Collider.
        Tagged ("GoalPostLeft", "GoalCorner", goal, -3, 6, 30);
        Tagged ("GoalPostRight", "GoalCorner", goal, 3, 6, 30);
        Tagged ("GoalTarget", "GoalTarget", goal, 0, 5, 30);
        // The miss target sits one unit behind the goal target, at z 31.
        Tagged ("GoalMissTarget", "GoalMissTarget", goal, 0, 5, 31);
        Tagged ("GoalDeadZone", "GoalDeadZone", goal, 0, 0, 40);
        if (cauldron) {
            Tagged ("Cauldron", "Cauldron", goal, 0, 0, 25);
        }
        // The head is made last, at (0, 6, 30), as a child of Goal.
        return Make ("GoalHead", goal, 0, 6, 30).transform;
    }

    static void Tagged (string name, string tag, Transform parent, float x, float y, float z)
    {
        GameObject go = Make (name, parent, x, y, z);
        go.tag = tag;
        go.AddComponent<Collider> ();
    }

    // Nine spots on an arc facing the goal, at the given height.
    static Transform[] Spots (string name, float y)
    {
        Transform[] spots = new Transform[9];
        Transform parent = Make (name + "s").transform;
        for (int i = 0; i < 9; i++) {
            // x runs from -16 to 16 in steps of 4, and z = 4 - |i-4|. So the middle spot (i=4) is
            // at (0, y, 4) and both ends are at z 0, an arc bulging toward the goal. Names run
            // from 1 to 9.
            spots [i] = Make (name + (i + 1), parent, -16 + 4 * i, y, 4 - System.Math.Abs (i - 4)).transform;
            // Each spot faces (0, y, 30), a point at its own height, so it turns toward the goal
            // without tilting.
            spots [i].rotation = Quaternion.LookRotation (new Vector3 (0, y, 30) - spots [i].position);
        }
        return spots;
    }

    static Transform Panel (string name)
    {
        GameObject panel = Make (name);
        // Panels start inactive, so "click" and "show" without a fallback skip their buttons until
        // a script activates the panel.
        panel.SetActive (false);
        return panel.transform;
    }

    // A mode panel: a ButtonPlayModeArrow (and a ButtonPlayModePost but on halloween), the best-score
    // labels and a ButtonQuitModeSelection.
    static Transform ModePanel (string name, EGAMELEVEL level, out UILabel best, out UILabel bestPost)
    {
        Transform panel = Panel (name);
        ButtonPlayMode play = Add<ButtonPlayMode> ("ButtonPlayModeArrow", panel);
        play.level = level;
        // NORMAL is the same enum value as ARROW.
        play.mode = EGAMEMODE.NORMAL;
        best = Label ("BestScore", panel);
        // The out parameter has to be assigned on every path, and it stays null for halloween.
        bestPost = null;
        if (level != EGAMELEVEL.HALLOWEEN) {
            play = Add<ButtonPlayMode> ("ButtonPlayModePost", panel);
            play.level = level;
            play.mode = EGAMEMODE.POST;
            bestPost = Label ("BestScoreModePost", panel);
        }
        Add<ButtonQuitModeSelection> ("ButtonQuitModeSelection", panel);
        return panel;
    }

    /// <summary>
    /// The text defaults to empty, which Describe shows as "".
    /// </summary>
    static UILabel Label (string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel> (name, parent);
        label.text = text;
        return label;
    }

    static MeshRenderer Art (string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        return Make (name, parent, x, y, z).AddComponent<MeshRenderer> ();
    }

    static T Add<T> (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        return Make (name, parent, x, y, z).AddComponent<T> ();
    }

    // An object at a world position, under parent if one is given.
    static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        // The world position is set before parenting. Every object is recorded in made, which is
        // where Host searches by name.
        GameObject go = new GameObject (name);
        go.transform.position = new Vector3 (x, y, z);
        go.transform.parent = parent;
        made.Add (go);
        return go;
    }
}
