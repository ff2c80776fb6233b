/*
 * Drives the main menu scene: the player object loops through a set of shoot positions while NGUI
 * panels step the player from the main menu to level selection, then to a per-level mode panel,
 * and finally into a game scene. Panel changes go through paired Show and Hide methods, and each
 * Show hides the panel it replaces. Button handlers log analytics events, and some request an
 * interstitial before switching panels. Best scores and a visit counter live in PlayerPrefs, and a
 * static instance lets other components reach the enabled controller.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {

		public PlayHaven.PlayHavenContentRequester playHavenMoreGames;

		public AudioSource audioCrowdAmbience;
		/// <summary>
		/// Waypoints the player object is tweened through in order. The array must not be empty,
		/// because MoveToWaypoint indexes it directly.
		/// </summary>
		public Transform[] menuShootPositions = new Transform[9];
		public Transform goalHead;
		/// <summary>
		/// Divisor that turns distance into tween time. Awake overwrites any inspector value with
		/// 2.
		/// </summary>
		public int cameraMovementRate;
		public GameObject player;
		/// <summary>
		/// Index of the next waypoint to move to. It wraps back to 0 after the last entry.
		/// </summary>
		private int currentMenuWaypoint;

		public Transform panelMainMenu;

		public Transform panelLevelSelection;
		public Transform panelHalloweenMode;
		public Transform panelRugbyballMode;
		public Transform panelWatermelonMode;
		public Transform panelCrateMode;

		public Transform buttonRateMe;
		public Transform buttonGameCenter;
		public Transform buttonHeyzap;
		public Transform buttonMoreGames;
		public Transform buttonMoreGamesStar;

		public UILabel bestScoreHalloween;
		public UILabel bestScoreRugby;
		public UILabel bestScoreRugbyModePost;
		public UILabel bestScoreWatermelon;
		public UILabel bestScoreWatermelonModePost;
		public UILabel bestScoreCrate;
		public UILabel bestScoreCrateModePost;

		private static MenuController _instance;
		/// <summary>
		/// Returns the controller recorded by OnEnable, or searches the scene when none is
		/// recorded. If no controller exists it logs and returns null.
		/// </summary>
		public static MenuController instance {
				get {
						if(_instance == null) {
								_instance = FindObjectOfType(typeof(MenuController)) as MenuController;
				
								if(_instance == null)
										Debug.Log("Error: Only one MenuController should be in the scene.");
						}

						return _instance;
				}
		}

		/// <summary>
		/// OnEnable and OnDisable keep _instance on the enabled controller, so the getter only has
		/// to search when none is enabled.
		/// </summary>
		void OnEnable() {
				_instance = this;
		}
		void OnDisable () {
				_instance = null;
		}

		void Awake()
		{
				cameraMovementRate = 2;
		}     

		// Use this for initialization
		void Start () {
				// Starts the endless camera loop, then shows the main menu, which also counts one
				// visit for the more-games star.
				audioCrowdAmbience.Play();

				StartMenu();
				ShowPanelMainMenu();

		}

		// Update is called once per frame
		void Update () 
		{
				// Unity reports the Android back key as escape, so back also quits from the menu.
				if (Input.GetKeyDown("escape")) 
				{
						Application.Quit();
				}
		}
		private void ShowInterstitial()
		{
				AdController.instance.ShowInterstitialFromMenu();
		}

		public void ShowPlayHavenMoreGames() 
		{     			
				AnalyticsController.instance.LogEvent("PLAYHAVENSHOWMOREGAMES");
				playHavenMoreGames.Request();
		}
		public void StartMenu()
		{
				MoveToWaypoint();
		}


		private void MoveToWaypoint()
		{
					
				// Tween time grows with distance, so the move speed stays constant: a waypoint 10
				// units away at rate 2 takes 5 seconds. On arrival iTween calls PauseAtWayPoint on
				// this object, which calls back here, so the loop never stops on its own.
				float duration = Vector3.Distance(player.transform.position, menuShootPositions[currentMenuWaypoint].position) / cameraMovementRate;
				iTween.MoveTo(player, iTween.Hash(
						"position", menuShootPositions[currentMenuWaypoint],
						"time", duration,
						"easetype", iTween.EaseType.easeInOutQuad,
						"oncompletetarget", gameObject,
						"oncomplete", "PauseAtWayPoint",
						"Looktarget", goalHead.position,
						"looktime", 0.4));

				
				// The index moves on as soon as the tween starts, so it already names the next
				// target. With 9 positions, index 8 becomes 9, which is greater than 8, so it
				// wraps to 0.
				currentMenuWaypoint++;
				
				if (currentMenuWaypoint > menuShootPositions.Length - 1)
				{				
						currentMenuWaypoint = 0;
				}
		}
		
		/// <summary>
		/// Starts as a coroutine when iTween sends the completion message. It holds the player at
		/// the waypoint for one second before the next leg.
		/// </summary>
		IEnumerator PauseAtWayPoint()
		{
				yield return new WaitForSeconds(1.0f);
				MoveToWaypoint();
		}

		public void ShowPanelMainMenu()
		{
				HidePanelSelectionGameLevel();
				NGUITools.SetActive(panelMainMenu.gameObject,true);	


				// Off AMAZON, rate-me appears only once the stored best score reaches 5. On AMAZON
				// both rate-me and more-games are hidden. On other platforms the more-games button
				// keeps whatever state it already had.
				if(PlatformController.instance.platform != PlatformController.PLATFORM.AMAZON)
				{
						if( PlayerPrefs.GetInt("PlayerBestScore") >=5)
						{
								NGUITools.SetActive(buttonRateMe.gameObject,true);
						}
						else
						{
								NGUITools.SetActive(buttonRateMe.gameObject,false);
						}
				}
				else
				{
						NGUITools.SetActive(buttonRateMe.gameObject,false);						
						NGUITools.SetActive(buttonMoreGames.gameObject,false);
				}

				// Visit counter that starts at 3 on first run. Each call adds one; when the result
				// leaves remainder 1 modulo 15, the star shows and the counter resets to 1. From 3
				// the star first shows on the 13th call, when the counter reaches 16, and then on
				// every 15th call after that.
				int counterMoreGamesStar =  PlayerPrefs.GetInt ("CounterMoreGamesStar",3);
				counterMoreGamesStar++;
				if(counterMoreGamesStar % 15 == 1)
				{
						NGUITools.SetActive(buttonMoreGamesStar.gameObject,true);
						counterMoreGamesStar = 1;
				}
				else
				{
						NGUITools.SetActive(buttonMoreGamesStar.gameObject,false);						

				}
				// Saved on every call so the count carries across sessions.
				PlayerPrefs.SetInt("CounterMoreGamesStar",counterMoreGamesStar);

				NGUITools.SetActive(buttonGameCenter.gameObject,false);
				NGUITools.SetActive(buttonHeyzap.gameObject,true);

		}
		public void HidePanelMainMenu()
		{
				NGUITools.SetActive(panelMainMenu.gameObject,false);							
		}

		public void ClickButtonPlay()
		{						
				// The interstitial request is made before the panel switches to level selection.
				ShowInterstitial();
				ShowPanelSelectionGameLevel();

		}

		public void ClickButtonGameCenter()
		{
				

		}
		public void ClickButtonHeyzap()
		{												
				Heyzap.showLeaderboards("r9");
		}                


		public void ClickButtonRateMe()
		{
				AnalyticsController.instance.LogEvent("ClickButtonRateMe");
				Application.OpenURL("market://details?id=com.ixrelio.fingerflickrugby");
		}

		public void ClickButtonMoreGames()
		{
				AnalyticsController.instance.LogEvent("ClickButtonMoreGames");
				ShowPlayHavenMoreGames();
		}

		//GameLevels
		public void ShowPanelSelectionGameLevel()
		{
				// Hides the main menu first, so it and level selection are not shown together.
				HidePanelMainMenu();
				NGUITools.SetActive(panelLevelSelection.gameObject,true);						
		}
		public void HidePanelSelectionGameLevel()
		{
				NGUITools.SetActive(panelLevelSelection.gameObject,false);						
		}

		
		public void ClickButtonHalloweenMode()		
		{				
				AnalyticsController.instance.LogEvent("ClickButtonHalloweenMode");
				ShowInterstitial();
				ShowPanelSelectionHalloweenMode();
		}
		public void ClickButtonRugbyballMode()		
		{						
				AnalyticsController.instance.LogEvent("ClickButtonRugbyballMode");
				ShowInterstitial();
				ShowPanelSelectionRugbyballMode();
		}
		public void ClickButtonWatermelonMode()
		{						
				AnalyticsController.instance.LogEvent("ClickButtonWatermelonMode");
				ShowInterstitial();
				ShowPanelSelectionWatermelonMode();
		}
		public void ClickButtonCrateMode()
		{					
				AnalyticsController.instance.LogEvent("ClickButtonCrateMode");
				ShowInterstitial();
				ShowPanelSelectionCrateMode();
		}
		public void ClickButtonBackToMainMenu()
		{
				// ShowPanelMainMenu hides level selection as well, and going back this way counts
				// as another visit for the star counter.
				HidePanelSelectionGameLevel();
				ShowPanelMainMenu();
		}		

		//Play
		public void ClickPlay(EGAMELEVEL level, EGAMEMODE mode)
		{		
				// Maps level and mode to a scene. NORMAL loads the base scene and POST loads the B
				// variant; for example, WATERMELON with POST logs its event and loads GameLevel2B.
				// HALLOWEEN handles only NORMAL, and any other pair logs nothing and loads
				// nothing.
				if(level == EGAMELEVEL.RUGBYBALL)
				{
						if(mode == EGAMEMODE.NORMAL)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayRugbyballModeNormal");
								Application.LoadLevel("GameLevel1");						
						}
						else if(mode == EGAMEMODE.POST)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayRugbyballModePost");
								Application.LoadLevel("GameLevel1B");															
						}												
				}
				else if(level == EGAMELEVEL.WATERMELON)
				{
						if(mode == EGAMEMODE.NORMAL)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayWatermelonModeNormal");
								Application.LoadLevel("GameLevel2");																						
						}
						else if(mode == EGAMEMODE.POST)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayWatermelonModePost");
								Application.LoadLevel("GameLevel2B");																						
						}

				}
				else if(level == EGAMELEVEL.CRATEWOOD)
				{
						if(mode == EGAMEMODE.NORMAL)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayCrateModeNormal");						
								Application.LoadLevel("GameLevel3");																																												
						}
						else if(mode == EGAMEMODE.POST)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayCrateModePost");						
								Application.LoadLevel("GameLevel3B");																																												
						}
				}
				else if(level == EGAMELEVEL.HALLOWEEN)
				{
						if(mode == EGAMEMODE.NORMAL)
						{
								AnalyticsController.instance.LogEvent("ClickButtonPlayHalloweenMode");						
								Application.LoadLevel("GameLevel4");																																																
						}
								
				}
		}      			

		public void QuitModeSelection()
		{				
				
				// Hides all four mode panels without tracking which one is open, then returns to
				// level selection.
				HidePanelSelectionHalloweenMode();
				HidePanelSelectionRugbyballMode();
				HidePanelSelectionWatermelonMode();
				HidePanelSelectionCrateMode();
				ShowPanelSelectionGameLevel();
		}              

		//1
		public void ShowPanelSelectionHalloweenMode()
		{
				HidePanelSelectionGameLevel();				
				NGUITools.SetActive(panelHalloweenMode.gameObject,true);		
				// Each best score defaults to 0 when its key has never been saved.
				int bestScore  = PlayerPrefs.GetInt("PlayerBestScoreHalloween",0);
				Debug.Log("bscorehalloween="+bestScore);
				bestScoreHalloween.text = bestScore.ToString();

		}

		public void HidePanelSelectionHalloweenMode()
		{
				NGUITools.SetActive(panelHalloweenMode.gameObject,false);						
		}

		//2
		public void ShowPanelSelectionRugbyballMode()
		{
				HidePanelSelectionGameLevel();
				NGUITools.SetActive(panelRugbyballMode.gameObject,true);		
				// The rugby normal score uses the same key that ShowPanelMainMenu compares against
				// 5 for the rate-me button.
				int bestScore  = PlayerPrefs.GetInt("PlayerBestScore",0);
				bestScoreRugby.text = bestScore.ToString();
				// Keys ending in ModePost hold the best score for POST mode, which ClickPlay loads
				// as the B scene.
				int bestScoreModePost  = PlayerPrefs.GetInt("PlayerBestScoreModePost",0);
				bestScoreRugbyModePost.text = bestScoreModePost.ToString();
		}
		public void HidePanelSelectionRugbyballMode()
		{
				NGUITools.SetActive(panelRugbyballMode.gameObject,false);						
		}

		//3
		public void ShowPanelSelectionWatermelonMode()
		{
				HidePanelSelectionGameLevel();				
				NGUITools.SetActive(panelWatermelonMode.gameObject,true);		
				int bestScore  = PlayerPrefs.GetInt("PlayerBestScoreWatermelon",0);
				bestScoreWatermelon.text = bestScore.ToString();
				int bestScoreModePost  = PlayerPrefs.GetInt("PlayerBestScoreWatermelonModePost",0);
				bestScoreWatermelonModePost.text = bestScoreModePost.ToString();

		}
		public void HidePanelSelectionWatermelonMode()
		{
				NGUITools.SetActive(panelWatermelonMode.gameObject,false);						
		}		

		//4
		public void ShowPanelSelectionCrateMode()
		{
				HidePanelSelectionGameLevel();
				NGUITools.SetActive(panelCrateMode.gameObject,true);		
				int bestScore  = PlayerPrefs.GetInt("PlayerBestScoreCrateWood",0);
				bestScoreCrate.text = bestScore.ToString();
				int bestScoreModePost  = PlayerPrefs.GetInt("PlayerBestScoreCrateWoodModePost",0);
				bestScoreCrateModePost.text = bestScoreModePost.ToString();
		}
		public void HidePanelSelectionCrateMode()
		{
				NGUITools.SetActive(panelCrateMode.gameObject,false);						
		}		
}
