using UnityEngine;
using System.Collections;

/// <summary>
/// Central controller for one play scene: owns the game state, the shot spots, the wind, scoring,
/// saved statistics, leaderboard submission and interstitials.
/// </summary>
public class GoalGameController : MonoBehaviour
{
	public EGAMELEVEL gameLevel = EGAMELEVEL.RUGBY;
	public EGAMEMODE gameMode = EGAMEMODE.ARROW;
	public EGAMESTATE gameState;
	public MenuKickBall menuKickBallScript;
	
	// level objects
	public Transform goalHead;
	public Transform postHighlightLeft;
	public Transform postHighlightRight;
	
	// the player
	public GameObject player;
	public Transform[] playerShootPositions = new Transform[9];
	public Transform[] menuShootPositions = new Transform[9];
	private int playerCurrentPositionIndex = 0;
	private int currentMenuWaypoint = 0;
	public int cameraMovementRate;
	/// <summary>
	/// Per shoot position: x is the lowest wind roll, y the highest, z the multiplier applied to
	/// the roll before it reaches the ball.
	/// </summary>
	private Vector3[] playerShootWindForce = new Vector3[9];
	
	// the ball
	public GoalBallController ballScript;
	public GameObject ball;
	public GameObject ballRenderer;
	public GameObject ballTeeRenderer;
	public GameObject playerPosition;
	public int kickLeft = 0;

	// scoring
	public int scoreCurrent = 0;
	public int scoreBest = 0;
	public int scoreTotalKicksRugby = 0;
	public int scoreSuccessKicksRugby = 0;
	public int scoreTotalCornerRugby = 0;
	public int scoreTotalKicksWatermelon = 0;
	public int scoreSuccessKicksWatermelon = 0;
	public int scoreTotalCornerWatermelon = 0;
	public int scoreTotalKicksCrate = 0;
	public int scoreSuccessKicksCrate = 0;
	public int scoreTotalCornerCrate = 0;
	public int scoreTotalKicksHalloween = 0;
	public int scoreSuccessKicksHalloween = 0;
	public int scoreTotalCornerHalloween = 0;
	
	public HudController hudController;
	public UILabel hudTextCurrentScore;
	public UILabel hudTextBestScore;
	public UILabel hudTextWindForce;
	public UILabel hudTextKickLeft;
	public ParticleRenderer hudTextCurrentScoreFXSpakle;

	// various labels
	public GameObject labelTapToPlay;
	
	// audio
	public AudioSource audioCrowdAmbience;
	public AudioSource audioHorn;
	
	// wind
	public Transform windArrowLeft;
	public Transform windArrowRight;
	public Transform windArrow;
	private float minWindForce = 0f;
	private float maxWindForce = 0f;
	private float multiplierWindForce = 0f;

	// panel info //
	public Transform panelInGame;
	public Transform panelGameOver;
	public Transform buttonGameCenter;
	public UILabel panelGameOverCurrentScore;
	public UILabel panelGameOverBestScore;
	public bool didShowLastKick = false;

	// game message
	public HUDText hudMessage;

	// setup a singleton
    static private GoalGameController _instance;
	static public GoalGameController instance {
		get
        {
            // Falls back to a scene search when accessed before OnEnable or after OnDisable
            // cleared the cached instance.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GoalGameController)) as GoalGameController;
                if (_instance == null)
                    Debug.Log("Error: Only one GoalGameController should be in the scene.");
            }
 
            return _instance;
        }
	}
	
	void OnEnable()
	{
		_instance = this;
	}
	
	void OnDisable()
	{
		_instance = null;
	}

	void OnDrawGizmos()
	{
		iTween.DrawLine(playerShootPositions, Color.yellow);
	}

	void Awake()
	{
		// set game state in transition mode
		gameState = EGAMESTATE.TRANSITION;

		// camera movement rate
		cameraMovementRate = 2;
		
		// set the default gravity
		Physics.gravity = new Vector3(0, -12, 0);

		// first player position
		playerShootWindForce[0].x = -3.0f;
		playerShootWindForce[0].y = 3.0f;
		playerShootWindForce[0].z = 3.0f;
		
		// second player position
		playerShootWindForce[1].x = -2.0f;
		playerShootWindForce[1].y = 1.5f;
		playerShootWindForce[1].z = 4.0f;
		
		// third player position
		playerShootWindForce[2].x = -1.5f;
		playerShootWindForce[2].y = 2.0f;
		playerShootWindForce[2].z = 4.0f;
		
		// fourth player position
		playerShootWindForce[3].x = -2.0f;
		playerShootWindForce[3].y = 1.5f;
		playerShootWindForce[3].z = 4.0f;
		
		// fifth player position
		playerShootWindForce[4].x = -1.5f;
		playerShootWindForce[4].y = 2.0f;
		playerShootWindForce[4].z = 4.0f;
		
		// sixth player position
		playerShootWindForce[5].x = -0.4f;
		playerShootWindForce[5].y = 2.0f;
		playerShootWindForce[5].z = 4.0f;
		
		// seventh player position
		playerShootWindForce[6].x = -2.0f;
		playerShootWindForce[6].y = 0.4f;
		playerShootWindForce[6].z = 4.0f;
		
		// eighth player position
		playerShootWindForce[7].x = -1.0f;
		playerShootWindForce[7].y = 1.3f;
		playerShootWindForce[7].z = 4.0f;
		
		// ninth player position
		playerShootWindForce[8].x = -1.3f;
		playerShootWindForce[8].y = 1.0f;
		playerShootWindForce[8].z = 4.0f;
	}
	
	// Use this for initialization
	void Start ()
	{
		// set game state in transition mode
		gameState = EGAMESTATE.TRANSITION;
		
		// set the ball script
		ballScript = ball.GetComponent<GoalBallController>();
		
		// play crowd ambience
		audioCrowdAmbience.Play();

		// scoring
		InitScoring();

		// enable post highlight
		EnablePostHighlights();

		StartMenu();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// if escape was pressed
		if (Input.GetKeyDown("escape"))
		{
			// are we in a normal mode
			if (gameLevel == EGAMELEVEL.RUGBY || gameLevel == EGAMELEVEL.WATERMELON || gameLevel == EGAMELEVEL.CRATEWOOD || gameLevel == EGAMELEVEL.HALLOWEEN)
			{
				// back to the main menu
				BackToMainMenu();
			}
		}

		// if in menu
		if (gameState == EGAMESTATE.MENU)
		{
			// if player clicked
			if (Input.touchCount > 0)
			{
				gameState = EGAMESTATE.TRANSITION;

				// start a new game
				StartANewGame();

				return;
			}
		}
	}
	
	void OnApplicationQuit()
	{
		// save best score if any
		SaveBestScore();
	}
	
	public void StartMenu()
	{
		// hide the in game panel
		NGUITools.SetActive(panelInGame.gameObject, false);
		
		// hide the game over panel
		NGUITools.SetActive(panelGameOver.gameObject, false);
		
		// show the label tap to start
		NGUITools.SetActive(labelTapToPlay, true);
		
		// hide the ball graphics
		ballRenderer.active = false;
		if (ballTeeRenderer) {
			ballTeeRenderer.active = false;
		}

		// start ball animation
		menuKickBallScript.MenuKickBallStart();

		// move the camera to next waypoint
		MoveToWaypoint();
		
		// hud menu layout
		hudController.ShowHudMenu();
		
		// set the game state to menu
		gameState = EGAMESTATE.MENU;
	}
	
	public void StartANewGame()
	{
		// The interstitial is cached at game start so it can be ready for ShowPanelGameOver at
		// game over.
		InitInterstitial();

		// make sure game state is ingame
		gameState = EGAMESTATE.TRANSITION;
		
		// show the ball graphics
		ballRenderer.active = true;
		if (ballTeeRenderer) {
			ballTeeRenderer.active = true;
		}
		
		// hide the label tap to start
		NGUITools.SetActive(labelTapToPlay, false);

		// hide game over
		HidePanelGameOver();
		
		// show in game
		ShowPanelInGame();
		
		// clear all FX
		didShowLastKick = false;
		
		// reset score
		scoreCurrent = 0;
		
		// default kick left
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				kickLeft = 12;
			}
			else
			{
				kickLeft = 2;
			}
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				kickLeft = 8;
			}
			else
			{
				kickLeft = 4;
			}
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				kickLeft = 4;
			}
			else
			{
				kickLeft = 6;
			}
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			kickLeft = 3;
		}
		
		// update hud score
		UpdateScoring();
		
		// play horn
		audioHorn.Play();
		
		// stop any kick animation
		menuKickBallScript.MenuKickBallStop();
		
		// make sure player is not animating
		iTween.Stop(player, true);

		// new shoot
		NewShoot();

		// hud game layout
		hudController.ShowHudGame();

		// start game state to in game
		gameState = EGAMESTATE.INGAME;
		
		// show game message
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				hudMessage.Add("HIT THE POSTS", Color.red, 1.0f);
				hudMessage.Add("YOU HAVE 12 KICKS", Color.white, 1.0f);
			}
			else
			{
				hudMessage.Add("YOU HAVE 2 KICKS", Color.white, 1.0f);
			}
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				hudMessage.Add("HIT THE POSTS", Color.red, 1.0f);
				hudMessage.Add("YOU HAVE 8 KICKS", Color.white, 1.0f);
			}
			else
			{
				hudMessage.Add("YOU HAVE 4 KICKS", Color.white, 1.0f);
			}
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				hudMessage.Add("HIT THE POSTS", Color.red, 1.0f);
				hudMessage.Add("YOU HAVE 4 KICKS", Color.white, 1.0f);
			}
			else
			{
				hudMessage.Add("YOU HAVE 6 KICKS", Color.white, 1.0f);
			}
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			hudMessage.Add("YOU HAVE 3 KICKS", Color.white, 1.0f);
		}
	}
	
	public void ShowPanelInGame()
	{
		NGUITools.SetActive(panelInGame.gameObject, true);
		UpdateScoring();
	}
	
	public void HidePanelInGame()
	{
		NGUITools.SetActive(panelInGame.gameObject, false);
	}
	
	public void NewShoot()
	{
		// move ball/player to new position
		NewPlayerPosition();
		
		// new force
		NewWindForce();

		// enable shoot
		EnableNewShoot();
	}
	
	public void NewPlayerPosition()
	{
		// new position to move player/ball
		playerCurrentPositionIndex = Random.Range(0,9);
		
		// move player/ball to this new position
		playerPosition.transform.position = playerShootPositions[playerCurrentPositionIndex].position;
		playerPosition.transform.rotation = playerShootPositions[playerCurrentPositionIndex].rotation;

		// update current wind shoot force based on the player position
		minWindForce = playerShootWindForce[playerCurrentPositionIndex].x;
		maxWindForce = playerShootWindForce[playerCurrentPositionIndex].y;
		multiplierWindForce = playerShootWindForce[playerCurrentPositionIndex].z;
		
		// reset the ball position
		ballScript.ResetBall();
	}
	
	public void NewWindForce()
	{
		// new wind
		float newWindForce = Random.Range(minWindForce, maxWindForce);
		
		// additionnal forced
		float forceWindDisplay = 0.0f;

		// some random
		if (playerCurrentPositionIndex == 0 && newWindForce < 1.0f && newWindForce > -1.0f)
		{
			if (newWindForce < 0.0f)
			{
				newWindForce -= Random.Range(1.0f, 1.8f);
			}
			else
			{
				newWindForce += Random.Range(1.0f, 1.8f);
			};
		}

		// force right
		if (newWindForce > 0.0f)
		{
			// hide arrow wind force left
			NGUITools.SetActive(windArrowLeft.gameObject, false);
			
			// show arrow wind force right
			NGUITools.SetActive(windArrowRight.gameObject, true);

			// for HUD
			forceWindDisplay = newWindForce;
		}
		else
		{
			// show arrow wind force left
			NGUITools.SetActive(windArrowLeft.gameObject, true);
			
			// hide arrow wind force right
			NGUITools.SetActive(windArrowRight.gameObject, false);

			// for HUD
			forceWindDisplay = newWindForce * -1.0f;
		}
		
		// update HUD wind force
		hudTextWindForce.text = forceWindDisplay.ToString("f1");

		// moltiply the wind force
		ballScript.windForce = newWindForce * multiplierWindForce;
	}
	
	public void EnableNewShoot()
	{
		// let player shoot
		ballScript.playerCanShoot = true;
		
		// show last kick FX
		if ((kickLeft == 1) && (!didShowLastKick))
		{
			didShowLastKick = true;
			
			// last kick
			hudMessage.Add("LAST KICK!", Color.red, 1.0f);
		}
	}
	
	void MoveToWaypoint()
	{
		// duration
		float duration = Vector3.Distance(player.transform.position, menuShootPositions[currentMenuWaypoint].position) / cameraMovementRate;
		
		// move to waypoint and rotate while moving using ITween library
		iTween.MoveTo(player, iTween.Hash("position", menuShootPositions[currentMenuWaypoint], "time", duration, "easetype", iTween.EaseType.easeInOutQuad, "oncompletetarget", gameObject, "oncomplete", "PauseAtWayPoint", "Looktarget", goalHead.position, "looktime", 0.4));

		// increase currentMenuWaypoint
		currentMenuWaypoint++;
		
		// reached last waypoint
		if (currentMenuWaypoint > menuShootPositions.Length - 1)
		{
			// back to first
			currentMenuWaypoint = 0;
		}
	}
	
	IEnumerator PauseAtWayPoint()
	{
		// pause for 1.0 second before moving to next waypoint
		yield return new WaitForSeconds(1.0f);
		
		// move to next waypoint
		MoveToWaypoint();
	}
	
	public void HitGoal()
	{
		// add scoring
		AddScoring();
		
		// ball reset
		ballScript.ResetBall();
		
		// new player/ball position
		NewShoot();
		
		// update scoring on HUD
		UpdateScoring();
	}
	
	public void MissGoal()
	{
		// decrease kick left
		kickLeft--;
		
		if (kickLeft == 0)
		{
			// game over
			GameOver();
		}
		else
		{
			// ball reset
			ballScript.ResetBall();

			// if not post mode
			if (gameMode == EGAMEMODE.ARROW)
			{
				// new player/ball position
				NewShoot();
			}
			else
			{
				// enable shoot
				EnableNewShoot();
			}
		}
		
		// update scoring on HUD
		UpdateScoring();
	}
	
	public void MessageHitGoal()
	{
		// random message on hit
		int randomMessage = Random.Range(1,5);

		// first message
		if (randomMessage == 1)
		{
			hudMessage.Add("GREAT SHOT", Color.white, 0.0f);
			
			return;
		}
		// second message
		if (randomMessage == 2)
		{
			hudMessage.Add("YOU ROCKS", Color.white, 0.0f);
			
			return;
		}
		// third message
		if (randomMessage == 3)
		{
			hudMessage.Add("AWESOME", Color.white, 0.0f);

			return;
		}
		// fourth message
		if (randomMessage == 4)
		{
			hudMessage.Add("STUNNING", Color.white, 0.0f);
			
			return;
		}
	}
	
	public void MessageMissCloseGoal()
	{
		// random message when close to the posts
		int randomMessage = Random.Range(1,3);

		// first message
		if (randomMessage == 1)
		{
			hudMessage.Add("THAT WAS CLOSE", Color.white, 0.0f);

			return;
		}
		// second message
		if (randomMessage == 2)
		{
			hudMessage.Add("OH NO", Color.white, 0.0f);

			return;
		}
	}
	
	public void EnablePostHighlights()
	{
		// highlight left
		if (postHighlightLeft)
		{
			postHighlightLeft.gameObject.SetActive(true);
		}
		
		// highlight right
		if (postHighlightRight)
		{
			postHighlightRight.gameObject.SetActive(true);
		}
	}
	
	public void DisablePostHighlights()
	{
		// highlight left
		if (postHighlightLeft)
		{
			postHighlightLeft.gameObject.SetActive(false);
		}
		
		// highlight right
		if (postHighlightRight)
		{
			postHighlightRight.gameObject.SetActive(false);
		}
	}
	
	public void GameOver()
	{
		// ball game over
		ballScript.GameOver();
		
		// set the game into game over mode
		gameState = EGAMESTATE.GAMEOVER;

		// hide everything during transition
		HidePanelInGame();

		// save best score if any, so the panel shows the new best
		SaveBestScore();

		// show the panel game over
		ShowPanelGameOver();

		// hud game over layout
		hudController.ShowGameOver();

		// The score is sent both as a number and as its text form; the third argument picks the
		// leaderboard for this level and mode.
		string myScore = scoreCurrent.ToString();

		// submit score
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			if (gameMode == EGAMEMODE.ARROW)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "r9");
			}
			else if (gameMode == EGAMEMODE.POST)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "Wq2");
			}
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			if (gameMode == EGAMEMODE.ARROW)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "r7");
			}
			else if (gameMode == EGAMEMODE.POST)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "Wqk");
			}
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			if (gameMode == EGAMEMODE.ARROW)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "rV");
			}
			else if (gameMode == EGAMEMODE.POST)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "Wq4");
			}
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			if (gameMode == EGAMEMODE.ARROW)
			{
				Heyzap.submitScore(scoreCurrent, myScore, "rC");
			}
			else if (gameMode == EGAMEMODE.POST)
			{
			}
		}
	}
	
	public void ShowPanelGameOver()
	{
		// show panel game over
		NGUITools.SetActive(panelGameOver.gameObject, true);
		
		// set game over panel scores
		panelGameOverCurrentScore.text = scoreCurrent.ToString();
		panelGameOverBestScore.text = scoreBest.ToString();

		// hide game center button
		NGUITools.SetActive(buttonGameCenter.gameObject, false);
		
		// show interstitial
		ShowInterstitial();
	}
	
	public void HidePanelGameOver()
	{
		// extra game over mennu
		NGUITools.SetActive(panelGameOver.gameObject, false);
	}

	public void ClickButtonReplay()
	{
		StartANewGame();
	}

	public void ClickButtonMainMenu()
	{
		// back to main menu
		BackToMainMenu();
	}

	public void BackToMainMenu()
	{
        // save best score if any
        SaveBestScore();

		// load main menu
		Application.LoadLevel("Menu");
	}

	public void ClickButtonGameCenter()
	{
	}
	
	public void ClickButtonQuitGame()
	{
		// back to main menu
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Loads statistics for all levels, since SaveBestScore writes all of them back, and the best
	/// score for the current level and mode only.
	/// </summary>
	void InitScoring()
	{
		// reset score
		scoreCurrent = 0;
		
		// init player previous data
		scoreTotalKicksRugby = PlayerPrefs.GetInt("PlayerTotalKicksRugby", 0);
		scoreSuccessKicksRugby = PlayerPrefs.GetInt("PlayerSuccessKicksRugby", 0);
		scoreTotalCornerRugby = PlayerPrefs.GetInt("PlayerTotalCornerRugby", 0);
		scoreTotalKicksWatermelon = PlayerPrefs.GetInt("PlayerTotalKicksWatermelon", 0);
		scoreSuccessKicksWatermelon = PlayerPrefs.GetInt("PlayerSuccessKicksWatermelon", 0);
		scoreTotalCornerWatermelon = PlayerPrefs.GetInt("PlayerTotalCornerWatermelon", 0);
		scoreTotalKicksCrate = PlayerPrefs.GetInt("PlayerTotalKicksCrate", 0);
		scoreSuccessKicksCrate = PlayerPrefs.GetInt("PlayerSuccessKicksCrate", 0);
		scoreTotalCornerCrate = PlayerPrefs.GetInt("PlayerTotalCornerCrate", 0);
		scoreTotalKicksHalloween = PlayerPrefs.GetInt("PlayerTotalKicksHalloween", 0);
		scoreSuccessKicksHalloween = PlayerPrefs.GetInt("PlayerSuccessKicksHalloween", 0);
		scoreTotalCornerHalloween = PlayerPrefs.GetInt("PlayerTotalCornerHalloween", 0);
		
		// get the best score
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreModePost", 0);
			}
			else
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScore", 0);
			}
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreWatermelonModePost", 0);
			}
			else
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreWatermelon", 0);
			}
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreCrateWoodModePost", 0);
			}
			else
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreCrateWood", 0);
			}
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			if (gameMode == EGAMEMODE.POST)
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreHalloweenModePost", 0);
			}
			else
			{
				scoreBest = PlayerPrefs.GetInt("PlayerBestScoreHalloween", 0);
			}
		}
	}
	
	/// <summary>
	/// Writes all cumulative statistics every call, but changes the stored best only when this run
	/// beats it, under a key chosen by level and mode.
	/// </summary>
	public void SaveBestScore()
	{
		// save player data
		PlayerPrefs.SetInt("PlayerTotalKicksRugby", scoreTotalKicksRugby);
		PlayerPrefs.SetInt("PlayerSuccessKicksRugby", scoreSuccessKicksRugby);
		PlayerPrefs.SetInt("PlayerTotalCornerRugby", scoreTotalCornerRugby);
		PlayerPrefs.SetInt("PlayerTotalKicksWatermelon", scoreTotalKicksWatermelon);
		PlayerPrefs.SetInt("PlayerSuccessKicksWatermelon", scoreSuccessKicksWatermelon);
		PlayerPrefs.SetInt("PlayerTotalCornerWatermelon", scoreTotalCornerWatermelon);
		PlayerPrefs.SetInt("PlayerTotalKicksCrate", scoreTotalKicksCrate);
		PlayerPrefs.SetInt("PlayerSuccessKicksCrate", scoreSuccessKicksCrate);
		PlayerPrefs.SetInt("PlayerTotalCornerCrate", scoreTotalCornerCrate);
		PlayerPrefs.SetInt("PlayerTotalKicksHalloween", scoreTotalKicksHalloween);
		PlayerPrefs.SetInt("PlayerSuccessKicksHalloween", scoreSuccessKicksHalloween);
		PlayerPrefs.SetInt("PlayerTotalCornerHalloween", scoreTotalCornerHalloween);
		
		// compare scores
		if (scoreCurrent > scoreBest)
		{
			// scoreBest is raised in memory too, so later UpdateScoring calls show the new best.
			scoreBest = scoreCurrent;
			
			if (gameLevel == EGAMELEVEL.RUGBY)
			{
				if (gameMode == EGAMEMODE.POST)
				{
					PlayerPrefs.SetInt("PlayerBestScoreModePost", scoreBest);
				}
				else
				{
					PlayerPrefs.SetInt("PlayerBestScore", scoreBest);
				}
			}
			else if (gameLevel == EGAMELEVEL.WATERMELON)
			{
				if (gameMode == EGAMEMODE.POST)
				{
					PlayerPrefs.SetInt("PlayerBestScoreWatermelonModePost", scoreBest);
				}
				else
				{
					PlayerPrefs.SetInt("PlayerBestScoreWatermelon", scoreBest);
				}
			}
			else if (gameLevel == EGAMELEVEL.CRATEWOOD)
			{
				if (gameMode == EGAMEMODE.POST)
				{
					PlayerPrefs.SetInt("PlayerBestScoreCrateWoodModePost", scoreBest);
				}
				else
				{
					PlayerPrefs.SetInt("PlayerBestScoreCrateWood", scoreBest);
				}
			}
			else if (gameLevel == EGAMELEVEL.HALLOWEEN)
			{
				if (gameMode == EGAMEMODE.POST)
				{
					PlayerPrefs.SetInt("PlayerBestScoreHalloweenModePost", scoreBest);
				}
				else
				{
					PlayerPrefs.SetInt("PlayerBestScoreHalloween", scoreBest);
				}
			}
		}
	}

	public void ResetScoring()
	{
		// save best score if any
		SaveBestScore();
		
		// reset current score
		scoreCurrent = 0;
		
		// update HUD with those scores
		UpdateScoring();
	}
	
	public void AddTotalKicks()
	{
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			scoreTotalKicksRugby++;
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			scoreTotalKicksWatermelon++;
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			scoreTotalKicksCrate++;
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			scoreTotalKicksHalloween++;
		}
	}
	
	public void AddSuccessKicks()
	{
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			scoreSuccessKicksRugby++;
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			scoreSuccessKicksWatermelon++;
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			scoreSuccessKicksCrate++;
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			scoreSuccessKicksHalloween++;
		}
	}

	public void AddTotalCorner()
	{
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			scoreTotalCornerRugby++;
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
			scoreTotalCornerWatermelon++;
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
			scoreTotalCornerCrate++;
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
			scoreTotalCornerHalloween++;
		}
	}
	
	public void AddScoring()
	{
		// add one ++
		scoreCurrent++;
		
		// successful kicks
		AddSuccessKicks();
		
		// update HUD with those scores
		UpdateScoring();
	}

	public void UpdateScoring()
	{
		// update HUD
		hudTextBestScore.text = scoreBest.ToString();
		hudTextCurrentScore.text = scoreCurrent.ToString();
		hudTextKickLeft.text = kickLeft.ToString();
	}
	
	public void InitInterstitial()
	{
		// Ads are optional: with no AdController in the scene caching and showing are skipped.
		if (AdController.instance == null)
		{
			return;
		}
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			if (gameMode == EGAMEMODE.ARROW)
			{
                AdController.instance.CacheInterstitial("OnGameOverLevelRugby");
			}
			if (gameMode == EGAMEMODE.POST)
			{
                AdController.instance.CacheInterstitial("OnGameOverLevelRugbyGameModePost");
			}
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
            AdController.instance.CacheInterstitial("OnGameOverLevelWatermelon");
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{
            AdController.instance.CacheInterstitial("OnGameOverLevelCratewood");
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
            AdController.instance.CacheInterstitial("OnGameOverLevelHalloween");
		}
	}
	
	public void ShowInterstitial()
	{
		if (AdController.instance == null)
		{
			return;
		}
		if (gameLevel == EGAMELEVEL.RUGBY)
		{
			if (gameMode == EGAMEMODE.ARROW)
			{
                AdController.instance.ShowInterstitial("OnGameOverLevelRugby");
			}
			else if (gameMode == EGAMEMODE.POST)
			{
                AdController.instance.ShowInterstitial("OnGameOverLevelRugbyGameModePost");
			}
		}
		else if (gameLevel == EGAMELEVEL.WATERMELON)
		{
            AdController.instance.ShowInterstitial("OnGameOverLevelWatermelon");
		}
		else if (gameLevel == EGAMELEVEL.CRATEWOOD)
		{

            AdController.instance.ShowInterstitial("OnGameOverLevelCratewood");
		}
		else if (gameLevel == EGAMELEVEL.HALLOWEEN)
		{
            AdController.instance.ShowInterstitial("OnGameOverLevelHalloween");
		}
	}
}
