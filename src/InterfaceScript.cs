/*
 * Runs the menu and in-race UI of a Unity scene. It shows and hides a fixed set of child panels,
 * sends the clicks of buttons under this object through one dispatcher keyed by button name, and
 * handles pausing, fades and the Escape key. Awake registers the static instance, then CheckSystem
 * either sends the player back to the StartUpScreen scene or hides every child panel. Start then
 * chooses the splash, a resumed or restarted race, or the main menu, based on
 * CurrentBase.ActionType. Each frame, Update rewires every child Button to OnButton, and names
 * OnButton does not handle are passed on to whichever sub-panels are active. Pausing shares global
 * state through isPause, Time.timeScale and AudioListener.volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using DG.Tweening;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InterfaceScript : MonoBehaviour {

	/// <summary>
	/// Gates Log, LogWarning and LogError; when it is false those methods build and print nothing.
	/// </summary>
	public static bool DEBUG = true;
	public EventSystem eventSystem;
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static InterfaceScript instance;
	[Header("New UI")]
	public GameObject BGPanel;
	public GameObject BonusPanel;
	public GameObject TopBarPanel;
	public GameObject MainMenuPanel;
	public GameObject ModeSelectPanel;
	public GameObject FreeModePanel;
	public GameObject MissionsModePanel;
	public GameObject MarketPanel;
	public GameObject SettingsPanel;
	public GameObject AdsPanel;

	public GameObject GameInPanel;
	public GameObject GamePause;
	public GameObject WinPanel;
	public GameObject LostPanel;

	public GameObject CustomizationPanel;
	/// <summary>
	/// Static, so its value outlives this component; Update reads it first when deciding what
	/// Escape does.
	/// </summary>
	public static bool isPause;

	public GameObject DialogPanel;
	public GameObject FadePanel; //Fade panel that contains different fade out effects.
	public GameObject SaverPanel;
	public GameObject BlurBgPanel;

	/// <summary>
	/// Holds the panel that OpenMenuPanel will activate. Each GoToMenuPanel call overwrites it, so
	/// two calls before the deferred open both end up activating the later panel.
	/// </summary>
	private GameObject goToPanel;



	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset. It fills the panel
	/// fields by exact child names, and a missing child makes FindChild return null, which then
	/// throws. CustomizationPanel, DialogPanel, FadePanel, SaverPanel and BlurBgPanel are not
	/// filled here and must be assigned elsewhere.
	/// </summary>
	void Reset()
	{
		BGPanel = transform.FindChild("BgPanel").gameObject;
		BonusPanel = transform.FindChild("BonusPanel").gameObject;
		TopBarPanel = transform.FindChild("TopBarPanel").gameObject;
		MainMenuPanel = transform.FindChild("MainMenuPanel").gameObject;
		ModeSelectPanel = transform.FindChild("ModeSelectPanel").gameObject;
		FreeModePanel = transform.FindChild("FreeModePanel").gameObject;
		MissionsModePanel = transform.FindChild("MissionsModePanel").gameObject;
		MarketPanel = transform.FindChild("MarketPanel").gameObject;
		SettingsPanel = transform.FindChild("SettingsPanel").gameObject;
		AdsPanel = transform.FindChild("AdsPanel").gameObject;
		GameInPanel = transform.FindChild("GameInPanel").gameObject;
		GamePause = transform.FindChild("GamePause").gameObject;
		WinPanel = transform.FindChild("WinPanel").gameObject;
		LostPanel = transform.FindChild("LostPanel").gameObject;
	}

	void Awake()
	{
		Log("[Interface] Awake() başlatıldı.");
		instance = this;

		

		// When CheckSystem fails, it has already deactivated this object and started loading
		// another scene.
		if (!CheckSystem())
			return;
	}

	/// <summary>
	/// Does nothing unless Data.scene is "Menu". On the splash run it defers to StartSplash.
	/// Otherwise StartMenu runs only when CheckGameStatus has not already taken over the screen.
	/// </summary>
	void Start()
	{
		Log("[InterfaceScript] Scene is : " + Data.scene);

		if(Data.scene == "Menu")
		{
			if (Data.splash)
			{
				StartSplash();
			}
			else
			{
				if(!CheckGameStatus())
				{
					StartMenu();
				}
			}
		}
	}

    /// <summary>
    /// Runs on every enable, so the background track restarts from scratch each time. StopAllAudio
    /// comes first so the new track does not overlap anything still playing.
    /// </summary>
    private void OnEnable()
    {
        // Play music
        Scripts.audioManager.StopAllAudio();
        Scripts.audioManager.PlayMusic("Bg_Music", 1.0f, -1);
    }

    /// <summary>
    /// Returns true when it has opened a panel or started a race from the CurrentBase state left by
    /// the previous scene, which tells Start to skip the main menu. For example, ActionType Retry
    /// with LastRaceType MissionMode and TrackNumber 3 calls StartMissionMode(3) and returns true.
    /// Quit returns true even when LastRaceType matches neither mode, and then no panel is opened.
    /// </summary>
    private bool CheckGameStatus()
	{
		switch(CurrentBase.ActionType)
		{
			case CurrentBase.ActionTypes.Quit:
				// Oyun devam ettiriliyor
				Log("[InterfaceScript] Oyunu tekrar başlatılıyor.");
				if(CurrentBase.LastRaceType == CurrentBase.RaceTypes.FreeMode)
				{
					OnlyTopBarPanel();
					GoToMenuPanel(FreeModePanel);
				}
				else if(CurrentBase.LastRaceType == CurrentBase.RaceTypes.MissionMode)
				{
					OnlyTopBarPanel();
					GoToMenuPanel(MissionsModePanel);
				}

				// Quit only reopens the mode's list panel; it does not start a race.
				return true;

			case CurrentBase.ActionTypes.Retry:
				Log("[InterfaceScript] Oyun kapatılıp ana ekrana dönülüyor.");

				if(CurrentBase.LastRaceType == CurrentBase.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().StartFreeMode(CurrentBase.TrackNumber);
				}
				else if(CurrentBase.LastRaceType == CurrentBase.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().StartMissionMode(CurrentBase.TrackNumber);
				}

				return true;

			// Next uses the same calls as Retry, so which track starts depends only on the
			// TrackNumber already stored.
			case CurrentBase.ActionTypes.Next:
				if(CurrentBase.LastRaceType == CurrentBase.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().StartFreeMode(CurrentBase.TrackNumber);
				}
				else if(CurrentBase.LastRaceType == CurrentBase.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().StartMissionMode(CurrentBase.TrackNumber);
				}

				return true;

			// Start returns false without clearing anything, so Start goes on to build the main
			// menu with CurrentBase intact.
			case CurrentBase.ActionTypes.Start:
				return false;

			// Any other action, including None, wipes every stored race field so stale values
			// cannot carry into a later CheckGameStatus.
			default:
				CurrentBase.ActionType = CurrentBase.ActionTypes.None;
				CurrentBase.LastRaceType = CurrentBase.RaceTypes.None;
				CurrentBase.LastCarModel = null;
				CurrentBase.LastCurrentTrack = null;
				CurrentBase.TrackNumber = 0;
				return false;
		}
	}

	void Update() 
	{
		// Without an object named "EventSystem", the whole frame is skipped, including Escape
		// handling and button wiring. The reference is fetched again every frame.
		if(GameObject.Find("EventSystem"))
		{
			eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();	
		}
		else
		{
			return;
		}

		// Escape is resolved in priority order: resume when paused, pause during a race, ask to
		// quit on the main menu, close an open alert, and otherwise return to the menu.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isPause)
			{
				OnButton("GamePauseResumeButton");
			}
			else if(GameInPanel.activeSelf && !isPause)
			{
				OnButton("PauseButton");
			}
			else if(MainMenuPanel.activeSelf && !BlurBgPanel.activeSelf)
			{
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// Reuses the alert panel as a quit confirmation. Renaming AlertButton to
				// ExitGameButton makes its click reach the ExitGameButton case, and
				// AlertCloseButton later restores the name.
				BlurBgPanel.GetComponent<BlurBgPanel>().InformationText.GetComponent<Text>().text = XLocalization.Get("AreYouSureYouWantToQuitText");
				BlurBgPanel.GetComponent<BlurBgPanel>().AlertButton.name = "ExitGameButton";
				BlurBgPanel.GetComponent<BlurBgPanel>().PriceText.GetComponent<Text>().text = string.Empty;
				BlurBgPanel.GetComponent<BlurBgPanel>().AlertText.GetComponent<Text>().text = XLocalization.Get("YesText");
				BlurBgPanel.SetActive(true);
			}
			else if(BlurBgPanel.activeSelf)
			{
				OnButton("AlertCloseButton");
			}
			else
			{
				Scripts.audioManager.PlaySFX("UI/MainButton");
				OnlyTopBarPanel();
				BackToMenu();
			}
		}

		// Rewiring every frame means buttons activated or created later are routed to OnButton as
		// well. Because SetUpButton removes all listeners first, any other click listener on these
		// buttons is dropped each frame.
		SetUpButtonsInHierarchy(this.gameObject);
	}



	/// <summary>
	/// Requires an object named "StartUp" to be present, meaning the startup scene ran first;
	/// otherwise it hides this UI and loads StartUpScreen.
	/// </summary>
	bool CheckSystem()
	{ 
		Log("[InterfaceScript] CheckSystem ile tüm sistem denetleme işlemi başlatılıyor.");

		if(GameObject.Find("StartUp") == null)
		{
			Log("[LoaderScript] Yükleme tam işletilememiş, StartUp ekranına geri dönderiliyor!");
			gameObject.SetActive(false);
			Application.LoadLevel("StartUpScreen");
			return false;
		}
		
		Scripts.InterfaceScript = this;
		// Resets the time scale in case a previous scene was left paused at 0.
		Time.timeScale = 1.0f;

		DisableAllPanels(); 

		// FadePanel is re-enabled after the blanket hide so that Fade can run.
		FadePanel.SetActive(true);

		return true;
	}

	public void SetUpButtonsInHierarchy(GameObject go)
	{
		Button[] allButtons = go.GetComponentsInChildren<Button>();
		foreach (Button item in allButtons)
		{
			SetUpButton(item);
		}
	}

	/// <summary>
	/// The lambda captures the Button and passes its GameObject, so the name is read at click time;
	/// renaming a button therefore changes which case handles it.
	/// </summary>
	public void SetUpButton(Button button)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() => { this.OnButton(button.gameObject); });
	}

	public void OnButton(GameObject aButton)
	{
		OnButton(aButton.name);
	}

	/// <summary>
	/// Sends one analytics event per click before dispatching. Cases match exact GameObject names,
	/// and any name without a case falls through to the default forwarding.
	/// </summary>
	public void OnButton(string aButtonName)
	{
		Log("[InterfaceScript] OnButton ile tetiklenen düğme: " + aButtonName);

		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("UI");
		GoogleAnalytics.Client.SetEventAction("ButtonClick");
		GoogleAnalytics.Client.SetEventLabel(aButtonName);
		GoogleAnalytics.Client.Send();

		switch(aButtonName)
		{
			// These names, like WatchVideoButton and ComingSoonButton, only produce the analytics
			// event.
			case "PlayButton":
			case "BonusPanelCloseButton":
				break;

			case "DownloadButton":
				switch(PlatformChecker.CurrentPlatform)
				{
					case PlatformChecker.Platforms.GooglePlay:
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carstuntracing");
						break;

					case PlatformChecker.Platforms.AppStore:
						Application.OpenURL("https://itunes.apple.com/app/car-stunt-racing/id0000000002");
						break;

					default:
						Application.OpenURL("http://studio.example/?CarStuntRacing");
						break;
				}
				break;

			case "WatchVideoButton":
				break;

			case "SettingsButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				OnlyTopBarPanel();
				GoToMenuPanel(SettingsPanel);
				break;

			case "RateButton":
				// When CloneController.GetState() is false, fixed store pages open. When it is
				// true, only Google Play opens a page, built from the text of the GameBundleId
				// resource, and other platforms do nothing. A missing resource makes
				// Resources.Load return null, so reading .text throws.
				if(!CloneController.GetState())
				{
					switch(PlatformChecker.CurrentPlatform)
					{
						case PlatformChecker.Platforms.GooglePlay:
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.driftking");
							break;

						case PlatformChecker.Platforms.AppStore:
							Application.OpenURL("https://itunes.apple.com/app/drift-king/id0000000001");
							break;

						default:
							Application.OpenURL("http://studio.example/?DriftKing");
							break;
					}
				}
				else
				{
					switch(PlatformChecker.CurrentPlatform)
					{
						case PlatformChecker.Platforms.GooglePlay:
							TextAsset gameBundleId = Resources.Load("GameBundleId") as TextAsset;
							Application.OpenURL("https://play.google.com/store/apps/details?id=" + gameBundleId.text);
							break;

						default:
							break;
					}
				}
				break;

			case "ShopBgButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				OnlyTopBarPanel();
				GoToMenuPanel(MarketPanel);
				break;

			case "MoneyPlusButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				OnlyTopBarPanel();
				GoToMenuPanel(MarketPanel);
				break;

			case "CoinsBgButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				OnlyTopBarPanel();
				GoToMenuPanel(MarketPanel);
				break;

			case "LeaderButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// Reports the current GameData.cash to the "TheRich" leaderboard.
				MyGameService.instance.ReportScoreToLeaderboard("TheRich", GameData.cash);
				break;

			case "MainCharCenterButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// Runs a 0.5 s button effect, then hides MainMenuPanel and opens the target panel.
				StartCoroutine (SetEffectAndGoToPanel (aButtonName, MainMenuPanel, MissionsModePanel));
				break;

			case "MainCharLeftButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				StartCoroutine (SetEffectAndGoToPanel (aButtonName, MainMenuPanel, FreeModePanel));
				break;

			case "MainCharRightButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// Uses the string overload, which calls OnlyCustomizationPanel by name through
				// Invoke.
				StartCoroutine (SetEffectAndGoToPanel (aButtonName, MainMenuPanel, "OnlyCustomizationPanel"));
				break;

			case "EnvelopeButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// Swaps panels directly, with no camera reset, fade or top-bar reset.
				MainMenuPanel.SetActive(false);
				AdsPanel.SetActive(true);
				break;

			case "LevelModeButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				StartCoroutine (SetEffectAndGoToPanel (aButtonName, ModeSelectPanel, MissionsModePanel));
				break;

			case "FreeModeButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				StartCoroutine (SetEffectAndGoToPanel (aButtonName, ModeSelectPanel, FreeModePanel));
				break;

			case "ComingSoonButton":
				break;

			case "ModeSelectPanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				ModeSelectPanel.SetActive(false);
				BackToMenu();
				break;

			case "FreeModePanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				FreeModePanel.SetActive(false);
				// Shows MainMenuPanel directly instead of calling BackToMenu, so the camera mode
				// is not reset on this path.
				MainMenuPanel.SetActive(true);
				// Fade
				Fade("FadeWhiteFlash");
				break;

			case "MissionsModePanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				MissionsModePanel.SetActive(false);
				MainMenuPanel.SetActive(true);
				// Fade
				Fade("FadeWhiteFlash");
				break;

			case "MarketVideoCoinButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				AdManager.instance.Initialize("Market/MarketVideoCoinButton");
				break;

			case "MarketPanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				MarketPanel.SetActive(false);
				BackToMenu();
				break;

			case "SettingsPanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				SettingsPanel.SetActive(false);
				BackToMenu();
				break;

			case "AdsPanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				AdsPanel.SetActive(false);
				BackToMenu();
				break;

			case "PauseButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// PauseGame freezes time and mutes audio; PauseSetUI(false) then updates the
				// in-race UI.
				PauseGame();
				GameInPanel.GetComponent<GameInPanel>().PauseSetUI(false);
				break;

			case "GamePauseQuitButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				// Unpausing first restores timeScale 1, so the mode code runs with time flowing
				// and sound back on.
				UnPauseGame();

				// Race-end branches read BuildsManager.CurrentRaceType, not CurrentBase, and do
				// nothing if it is neither mode.
				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().QuitFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().QuitMissionMode();
				}

				break;

			case "GamePauseRetryButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();
				AdManager.instance.Initialize("GamePauseRetryButton");

				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().RetryFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().RetryMissionMode();
				}

				break;

			case "GamePauseResumeButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();
				GameInPanel.GetComponent<GameInPanel>().PauseSetUI(true);
				break;

			// In FreeMode this leaves the race the same way a quit does. In MissionMode the ad
			// manager is called a second time with another key before NextMissionMode runs.
			case "WinPanelNextLevelButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();
				
				AdManager.instance.Initialize("WinPanelNextLevelButton");

				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().QuitFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					AdManager.instance.Initialize("FreeMode/WinPanel/NextButton");
					MissionsModePanel.GetComponent<MissionsModePanel>().NextMissionMode();
				}

				break;

			case "WinPanelRetryButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();
				AdManager.instance.Initialize("WinPanelRetryButton");

				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().RetryFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().RetryMissionMode();
				}

				break;

			case "WinPanelMainButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();

				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().QuitFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().QuitMissionMode();
				}

				break;

			case "LostPanelNextButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();

				AdManager.instance.Initialize("LostPanelNextButton");

				// Follows the same pattern as WinPanelNextLevelButton: FreeMode quits, and
				// MissionMode advances with an extra ad call.
				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().QuitFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					AdManager.instance.Initialize("MissionMode/WinPanel/NextButton");
					MissionsModePanel.GetComponent<MissionsModePanel>().NextMissionMode();
				}

				break;

			case "LostPanelRetryButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();
				AdManager.instance.Initialize("LostPanelRetryButton");

				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().RetryFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().RetryMissionMode();
				}

				break;

			case "LostPanelQuitButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				UnPauseGame();

				if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.FreeMode)
				{
					FreeModePanel.GetComponent<FreeModePanel>().QuitFreeMode();
				}
				else if(BuildsManager.CurrentRaceType == BuildsManager.RaceTypes.MissionMode)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().QuitMissionMode();
				}

				break;

			case "CustomizationPanelBackButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				CustomizationPanel.SetActive(false);
				BackToMenu();
				break;

			// Hides the alert panel and restores its default texts and the AlertButton name,
			// undoing any relabelling such as the quit confirmation.
			case "AlertCloseButton":
				BlurBgPanel.SetActive(false);
				BlurBgPanel.GetComponent<BlurBgPanel>().PriceText.GetComponent<Text>().text = string.Empty;
				BlurBgPanel.GetComponent<BlurBgPanel>().AlertButton.name = "AlertButton";
				BlurBgPanel.GetComponent<BlurBgPanel>().InformationText.GetComponent<Text>().text = "How are you ?";
				BlurBgPanel.GetComponent<BlurBgPanel>().AlertText.GetComponent<Text>().text = "Fine!";
				break;

			case "ExitGameButton":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				Application.Quit();
				break;

			// Colours the prompt red, locks both choice buttons, and then reveals the three
			// post-race navigation buttons.
			case "WinPanelNegative":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				WinPanel.GetComponent<WinPanel>().NewPanel.GetComponent<Image>().color = Color.red;

				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("WinPanelPositive").GetComponent<Button>().interactable = false;
				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("WinPanelNegative").GetComponent<Button>().interactable = false;

				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("Cross").GetComponent<XTweenScale>().enabled = false;
				// The Cross tween is turned off, given a 1.1 start scale, and turned back on.
				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("Cross").GetComponent<XTweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("Cross").GetComponent<XTweenScale>().enabled = true;

				WinPanel.GetComponent<WinPanel>().WinPanelMainButton.SetActive(true);
				WinPanel.GetComponent<WinPanel>().WinPanelNextLevelButton.SetActive(true);
				WinPanel.GetComponent<WinPanel>().WinPanelRetryButton.SetActive(true);
				break;

			// Same as WinPanelNegative, except the prompt turns green and the ad manager is called
			// first.
			case "WinPanelPositive":
				Scripts.audioManager.PlaySFX("UI/MainButton");
				AdManager.instance.Initialize("WinPanel/WinPanelPositiveButton");

				WinPanel.GetComponent<WinPanel>().NewPanel.GetComponent<Image>().color = Color.green;

				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("WinPanelPositive").GetComponent<Button>().interactable = false;
				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("WinPanelNegative").GetComponent<Button>().interactable = false;

				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("Cross").GetComponent<XTweenScale>().enabled = false;
				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("Cross").GetComponent<XTweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
				WinPanel.GetComponent<WinPanel>().NewPanel.transform.FindChild("Cross").GetComponent<XTweenScale>().enabled = true;

				WinPanel.GetComponent<WinPanel>().WinPanelMainButton.SetActive(true);
				WinPanel.GetComponent<WinPanel>().WinPanelNextLevelButton.SetActive(true);
				WinPanel.GetComponent<WinPanel>().WinPanelRetryButton.SetActive(true);
				break;

			case "ShowAdVideo":
				AdManager.instance.Initialize("ShowVideo");
				break;
			
			case "ShowAdBanner":
				AdManager.instance.Initialize("ShowBanner");
				break;

			case "ShowAdInterstitial":
				AdManager.instance.Initialize("ShowInterstitial");
				break;

			// Every active sub-panel receives the name, so if two are active at once, both see the
			// same click.
			default:
				// Is it on FreeModePanel ? FreeModePanel.OnButton.
				if(FreeModePanel.activeSelf)
				{
					FreeModePanel.GetComponent<FreeModePanel>().OnButton(aButtonName);
				}

				// Is it on MissionsModePanel ? MissionsModePanel.OnButton.
				if(MissionsModePanel.activeSelf)
				{
					MissionsModePanel.GetComponent<MissionsModePanel>().OnButton(aButtonName);
				}

				// Is it on CustomizationPanel ? CustomizationPanel.OnButton.
				if(CustomizationPanel.activeSelf)
				{
					CustomizationPanel.GetComponent<CustomizationPanel>().OnButton(aButtonName);
				}

				// Is it on BlurBgPanel ? BlurBgPanel.OnButton.
				if(BlurBgPanel.activeSelf)
				{
					BlurBgPanel.GetComponent<BlurBgPanel>().OnButton(aButtonName);
				}

				// Is it on SettingsPanel ? SettingsPanel.OnButton.
				if(SettingsPanel.activeSelf)
				{
					SettingsPanel.GetComponent<SettingsPanel>().OnButton(aButtonName);
				}

				// Is it on MarketPanel ? MarketPanel.OnButton.
				if(MarketPanel.activeSelf)
				{
					MarketPanel.GetComponent<MarketPanel>().OnButton(aButtonName);
				}

				// Is it on GameInPanel ? GameInPanel.OnButton.
				if(GameInPanel.activeSelf)
				{
					GameInPanel.GetComponent<GameInPanel>().OnButton(aButtonName);
				}

				break;
		}
	}

	public void StartPreloader()
	{
		Log("[InterfaceScript] StartPreloader() başlatıldı.");
	}
	
	/// <summary>
	/// Clears Data.splash so later Start calls skip the splash. StartMenu follows after 0.5 s
	/// through Invoke, which uses scaled time.
	/// </summary>
	public void StartSplash()
	{
		Log("[InterfaceScript] StartSplash() başlatıldı.");
		Data.splash = false;
		Invoke("StartMenu", 0.5f);
	}

	/// <summary>
	/// Sets Data.scene, requests the ad manager's "ComboVideo", fades in, and shows the background,
	/// top bar and main menu, then initialises the game service.
	/// </summary>
	public void StartMenu()
	{
		Log("[InterfaceScript] StartMenu() başlatıldı.");

		Data.scene = "Menu";

		AdManager.instance.Initialize("ComboVideo");

		Fade("FadeInGame");

		// Activating FreeModePanel at zero alpha and deactivating it straight away lets Unity run
		// its first-activation setup without it showing; the alpha is then restored.
		FreeModePanel.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
		FreeModePanel.SetActive(true);
		FreeModePanel.SetActive(false);
		FreeModePanel.GetComponent<CanvasRenderer>().SetAlpha(1.0f);
		
		BGPanel.SetActive(true);
		TopBarPanel.SetActive(true);
		MainMenuPanel.SetActive(true);

		MyGameService.instance.Init();
	}

	/// <summary>
	/// Called by name from SetEffectAndGoToPanel. Unlike OnlyTopBarPanel alone, it also hides
	/// BGPanel.
	/// </summary>
	public void OnlyCustomizationPanel()
	{
		OnlyTopBarPanel();

		BGPanel.SetActive(false);
		TopBarPanel.SetActive(true);
		CustomizationPanel.SetActive(true);
	}

	/// <summary>
	/// Resets the camera to interface mode and hides every menu and race panel listed here, leaving
	/// only BGPanel and TopBarPanel. DialogPanel, FadePanel, SaverPanel and BlurBgPanel are left
	/// unchanged.
	/// </summary>
	public void OnlyTopBarPanel()
	{
		CameraManager.instance.InterfaceMode();

		BonusPanel.SetActive(false);
		MainMenuPanel.SetActive(false);
		ModeSelectPanel.SetActive(false);
		FreeModePanel.SetActive(false);
		MissionsModePanel.SetActive(false);
		MarketPanel.SetActive(false);
		SettingsPanel.SetActive(false);
		AdsPanel.SetActive(false);

		GameInPanel.SetActive(false);
		GamePause.SetActive(false);
		WinPanel.SetActive(false);
		LostPanel.SetActive(false);
		
		CustomizationPanel.SetActive(false);

		BGPanel.SetActive(true);
		TopBarPanel.SetActive(true);
	}
	
	/// <summary>
	/// Hides nothing itself, so callers switch off the panel they came from before calling it.
	/// </summary>
	public void BackToMenu()
	{
		// Camera Free shot Main Menu.
		CameraManager.instance.InterfaceMode();

		BGPanel.SetActive(true);
		TopBarPanel.SetActive(true);
		MainMenuPanel.SetActive(true);

		// Fade
		Fade("FadeWhiteFlash");
	}
	
	/// <summary>
	/// The panel opens through a deferred Invoke rather than inside this call; the delay expression
	/// is 0 on both branches.
	/// </summary>
	public void GoToMenuPanel(GameObject panel)
	{
		goToPanel = panel;
		Invoke("OpenMenuPanel", Time.timeScale == 0f ? 0f : 0f);
	}

	public void OpenMenuPanel()
	{
		goToPanel.SetActive(true);
	}

	
	/// <summary>
	/// DisableAllPanels hides every direct child, FadePanel included, and Fade turns FadePanel back
	/// on. Finding TestCarPanel throws if no child of that name exists.
	/// </summary>
	public void StartFreeModeGame()
	{
		DisableAllPanels();

		TopBarPanel.SetActive(false);
		transform.Find("TestCarPanel").gameObject.SetActive(false);

		MainMenuPanel.SetActive(false);
		BGPanel.SetActive(false);
		FreeModePanel.SetActive(false);

		GameInPanel.SetActive(true);

		// Fade
		Fade("FadeInGame");
	}

	/// <summary>
	/// Mirrors StartFreeModeGame but hides MissionsModePanel.
	/// </summary>
	public void StartMissionModeGame()
	{
		DisableAllPanels();

		TopBarPanel.SetActive(false);
		transform.Find("TestCarPanel").gameObject.SetActive(false);
		
		MainMenuPanel.SetActive(false);
		BGPanel.SetActive(false);
		MissionsModePanel.SetActive(false);

		GameInPanel.SetActive(true);

		// Fade
		Fade("FadeInGame");
	}

	public void EndMenu()
	{
	}

	/// <summary>
	/// Setting timeScale to 0 also stalls Invoke and WaitForSeconds, so deferred UI steps wait
	/// until the game is unpaused.
	/// </summary>
	public void PauseGame()
	{
		isPause = true;
		Time.timeScale = 0.0f;
		AudioListener.volume = 0.0f;
		GamePause.SetActive(true);
	}

	public void UnPauseGame()
	{
		isPause = false;
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
		GamePause.SetActive(false);
	}

	/// <summary>
	/// Only direct children are switched off; nested objects keep their own active flag.
	/// </summary>
	private void DisableAllPanels()
	{
		foreach (Transform item in transform)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same as the overload above, but keeps the given child active.
	/// </summary>
	private void DisableAllPanels(GameObject val)
	{
		foreach (Transform item in transform)
		{
			if(val.transform != item)
			{
				item.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Moves focus only when a controller has been detected, using the EventSystem that Update last
	/// fetched.
	/// </summary>
	public void SetSelectedGameObject (GameObject go)
	{
		if(Data.controllerUseDetected)
		{
			eventSystem.SetSelectedGameObject (go);
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so the button must be visible, or the next line
	/// throws. The hologram component is added when missing and destroyed after the 0.5 s wait,
	/// which also counts scaled time. functionName must name a method on this class for Invoke to
	/// call.
	/// </summary>
	private IEnumerator SetEffectAndGoToPanel (string buttonName, GameObject oldPanel, string functionName)
	{
		SaverPanel.SetActive (true);
		GameObject tempButton = GameObject.Find (buttonName);
		if (tempButton.GetComponent ("_2dxFX_Hologram") != null) {
			tempButton.GetComponent<_2dxFX_Hologram> ().enabled = true;
		} else {
			tempButton.AddComponent<_2dxFX_Hologram> ().enabled = true;
		}
		yield return new WaitForSeconds(0.5f);
		oldPanel.SetActive(false);
		Invoke (functionName, Time.timeScale == 0f ? 0f : 0f);
		Destroy (tempButton.GetComponent<_2dxFX_Hologram> ());
		SaverPanel.SetActive (false);
	}

	/// <summary>
	/// Same sequence, but opens a panel object through GoToMenuPanel instead of calling a method by
	/// name.
	/// </summary>
	private IEnumerator SetEffectAndGoToPanel (string buttonName, GameObject oldPanel, GameObject newPanel)
	{
		SaverPanel.SetActive (true);
		GameObject tempButton = GameObject.Find (buttonName);
		if (tempButton.GetComponent ("_2dxFX_Hologram") != null) {
			tempButton.GetComponent<_2dxFX_Hologram> ().enabled = true;
		} else {
			tempButton.AddComponent<_2dxFX_Hologram> ().enabled = true;
		}
		yield return new WaitForSeconds(0.5f);
		oldPanel.SetActive(false);
		GoToMenuPanel (newPanel);
		Destroy (tempButton.GetComponent<_2dxFX_Hologram> ());
		SaverPanel.SetActive (false);
	}

	/// <summary>
	/// Only waits; a caller would have to yield on it to get a delay.
	/// </summary>
	private IEnumerator Wait (float val)
	{
		yield return new WaitForSeconds(val);
	}

	
	/// <summary>
	/// Hides every fade child, turns on the one named fadeName and toggles its XTweenAlpha off and
	/// on, then schedules FadeDone after the tween's duration. Fades overlap badly: with a 1 s fade
	/// started at t=0 and another at t=0.5, the first FadeDone at t=1 hides the second one halfway
	/// through.
	/// </summary>
	public void Fade(string fadeName)
	{
		Log("[InterfaceScript] Fade received: " + fadeName);

		FadePanel.SetActive(true); //Open fading panel.

		foreach (Transform item in FadePanel.transform)
		{
			item.gameObject.SetActive(false);
		}

		GameObject tryFade = FadePanel.transform.Find(fadeName).gameObject;

		if(tryFade != null)
		{
			FadePanel.transform.Find(fadeName).gameObject.SetActive(true);
			FadePanel.transform.Find(fadeName).gameObject.GetComponent<XTweenAlpha>().enabled = false;
			FadePanel.transform.Find(fadeName).gameObject.GetComponent<XTweenAlpha>().enabled = true;

			Invoke("FadeDone", FadePanel.transform.Find(fadeName).GetComponent<XTweenAlpha>().duration);
		}
		else
		{
			Log("Fade FadeObject not found!");
		}
	}
	
	/// <summary>
	/// Hides only the fade children; FadePanel itself stays active.
	/// </summary>
	public void FadeDone()
	{
		foreach (Transform item in FadePanel.transform)
		{
			item.gameObject.SetActive(false);
		}
	}





	#region DebugMode

	/// <summary>
	/// Joins each argument's ToString() with a tab after each one, so Log("a", 5) prints "a\t5\t".
	/// A null argument throws.
	/// </summary>
	public static void Log(params object[] data)
	{
		if (DEBUG)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				builder.Append(data[i].ToString());
				builder.Append("\t");
			}
			string msg = builder.ToString();
			Debug.Log(msg);
		}
	}

	/// <summary>
	/// Same formatting as Log, sent to the warning channel.
	/// </summary>
	public static void LogWarning(params object[] data)
	{
		if (DEBUG)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				builder.Append(data[i].ToString());
				builder.Append("\t");
			}
			string msg = builder.ToString();
			Debug.LogWarning(msg);
		}
	}

	/// <summary>
	/// Same formatting as Log, sent to the error channel.
	/// </summary>
	public static void LogError(params object[] data)
	{
		if (DEBUG)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				builder.Append(data[i].ToString());
				builder.Append("\t");
			}
			string msg = builder.ToString();
			Debug.LogError(msg);
		}
	}

	#endregion

}
