/*
 * Each time the panel is enabled it refreshes every track card from purchase state and stored best
 * scores, and reports the summed scores to a leaderboard. It then reveals the controls in a short
 * coroutine sequence. Button names carry the routing: a card's select button is renamed between
 * "MapsSelect_N" and "Buy_<map name>", so OnButton either starts track N or hands the click to
 * BuyTrack. StartFreeMode, RetryFreeMode and QuitFreeMode each record the race context in
 * CurrentBase. Retry and Quit reuse the track number kept by the last StartFreeMode call on this
 * instance.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;



public class FreeModePanel : MonoBehaviour
{

	
	const string PanelName = "FreeModePanel";

	public GameObject FreeModeRightButton, FreeModeLeftButton, FreeModePanelBackButton, MaskPanel, MaskArea, MapsPanel;

	public GameObject[] FreeModeMaps;

    public Sprite OpenedSprite, ClosedSprite, NextSprite;

    /// <summary>
    /// Written only by StartFreeMode. RetryFreeMode and QuitFreeMode read it, so it stays 0 if no
    /// track was started from this instance.
    /// </summary>
    private int TrackNumber;

    /// <summary>
    /// Sum of the stored best scores of bought maps that have a PlayerPrefs key. Reset on every
    /// enable.
    /// </summary>
    private float FreeRideTotalPoint;

    /// <summary>
    /// Pause in seconds between the staggered activations in PanelSequence.
    /// </summary>
    float waitTime = 0.01f;



	void OnEnable()

	{



        InterfaceScript.Log("[FreeModePanel] Açıldı.");
        GoogleAnalytics.Client.SendScreenHit(PanelName);

        // Hides every direct child so that PanelSequence can switch items back on in order.
        foreach (Transform child in transform) { child.gameObject.SetActive(false); }

        FreeRideTotalPoint = 0;

        for (int i = 0; i < FreeModeMaps.Length; i++)
        {

            // A previous enable may have renamed the button to "Buy_<map name>". Restoring
            // "MapsSelect_N" lets the lookups below find it; N is index plus one, so
            // FreeModeMaps[0] pairs with MapsSelect_1.
            if (FreeModeMaps[i].transform.FindChild("Buy_" + FreeModeMaps[i].name) != null)
            {
                FreeModeMaps[i].transform.FindChild("Buy_" + FreeModeMaps[i].name).name = "MapsSelect_" + (i + 1);
            }

			if (StoreItemManager.IsBought(FreeModeMaps[i].name)) {



                FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).GetComponent<Button>().interactable = true;




				// A stored best score shows with the opened sprite and counts toward the total.
				// Without a key the score reads "0000000" (GetFloat's default 0) and the button
				// gets NextSprite. The format rounds, so 1234.6 displays as "0001235".
				if (PlayerPrefs.HasKey(FreeModeMaps[i].name))
				{


                    FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).FindChild("OnText").GetComponent<Text>().text = XLocalization.Get("PlayButtonText");

                    FreeModeMaps[i].transform.FindChild("BestScore").GetComponent<Text>().text = PlayerPrefs.GetFloat(FreeModeMaps[i].name, 0).ToString("0000000");

                    FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).GetComponent<Image>().sprite = OpenedSprite;

                    FreeRideTotalPoint += PlayerPrefs.GetFloat(FreeModeMaps[i].name, 0);



				}else
				{


                    FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).FindChild("OnText").GetComponent<Text>().text = XLocalization.Get("PlayButtonText");

                    FreeModeMaps[i].transform.FindChild("BestScore").GetComponent<Text>().text = PlayerPrefs.GetFloat(FreeModeMaps[i].name, 0).ToString("0000000");

                    FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).GetComponent<Image>().sprite = NextSprite;


				}

                FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).name = "MapsSelect_" + (i + 1);

			}
			else
			{

                // Unbought tracks stay clickable. The label shows the price, or the localized free
                // text when the price string is exactly "$0". The score shows "---".
                FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).GetComponent<Button>().interactable = true;

                FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).FindChild("OnText").GetComponent<Text>().text = StoreItemManager.PriceAsString("FreeModeTracks", FreeModeMaps[i].name) == "$0" ? XLocalization.Get("FreeText") : StoreItemManager.PriceAsString("FreeModeTracks", FreeModeMaps[i].name);

                FreeModeMaps[i].transform.FindChild("BestScore").GetComponent<Text>().text = "---";

                FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).GetComponent<Image>().sprite = ClosedSprite;

                // The "Buy_" prefix sends this button's click to the default branch of OnButton
                // and on to BuyTrack.
                FreeModeMaps[i].transform.FindChild("MapsSelect_" + (i + 1)).name = "Buy_" + FreeModeMaps[i].name;


			}



		}

        // The cast truncates, so a total of 1500.9 is reported as 1500. A report is sent on every
        // enable.
        MyGameService.instance.ReportScoreToLeaderboard("FreeRideModeMaps", (int)FreeRideTotalPoint);

        // Started after all card states are set, so cards are correct when they are revealed.
        StartCoroutine(PanelSequence());
    }



	/// <summary>
	/// Dispatch is by the clicked button's name. "MapsSelect_1" to "MapsSelect_12" start that
	/// track, and only the first three also check the first-map achievement. Any other name goes to
	/// BuyTrack, which ignores names whose first "_" part is not "Buy", such as "MapsSelect_13".
	/// </summary>
	public void OnButton(string aButtonName)
	{

		InterfaceScript.Log("[FreeModePanel] OnButton ile tetiklenen düğme: " + aButtonName);

		switch (aButtonName)
		{

			case "MapsSelect_1":

				StartFreeMode(1);
                MyGameService.instance.CheckAndUnlockAchievement("FirstFreeRideModeMap");
                // Ad initialization follows the start of the track in each select case.
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_2":

				StartFreeMode(2);
                MyGameService.instance.CheckAndUnlockAchievement("FirstFreeRideModeMap");
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_3":

				StartFreeMode(3);
                MyGameService.instance.CheckAndUnlockAchievement("FirstFreeRideModeMap"); 
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_4":

				StartFreeMode(4);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_5":

				StartFreeMode(5);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_6":

				StartFreeMode(6);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_7":

				StartFreeMode(7);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_8":

				StartFreeMode(8);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_9":

				StartFreeMode(9);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_10":

				StartFreeMode(10);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_11":

				StartFreeMode(11);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "MapsSelect_12":

				StartFreeMode(12);
                AdManager.instance.Initialize("FreeMode/PlayButton");

				break;

			case "FreeModeRightButton":
				// Each click shifts the maps strip 10 units along local x, with no clamp. The left
				// button subtracts the same amount.
				MapsPanel.GetComponent<RectTransform>().localPosition = new Vector3(MapsPanel.GetComponent<RectTransform>().localPosition.x + 10, MapsPanel.GetComponent<RectTransform>().localPosition.y, MapsPanel.GetComponent<RectTransform>().localPosition.z);

				break;

			case "FreeModeLeftButton":
				MapsPanel.GetComponent<RectTransform>().localPosition = new Vector3(MapsPanel.GetComponent<RectTransform>().localPosition.x - 10, MapsPanel.GetComponent<RectTransform>().localPosition.y, MapsPanel.GetComponent<RectTransform>().localPosition.z);

				break;

			default:

				BuyTrack(aButtonName);
				break;

		}



	}


    /// <summary>
    /// The right and left buttons appear waitTime apart, and the back button appears after the
    /// second pause. MapsPanel is switched off while the cards and masks are activated and is
    /// switched back on last.
    /// </summary>
    IEnumerator PanelSequence()
    {
        InterfaceScript.Log("[FreeModePanel] Sırayla ögeler ekleniyor.");

        FreeModeRightButton.SetActive(true);
        yield return new WaitForSeconds(waitTime);

        FreeModeLeftButton.SetActive(true);
        yield return new WaitForSeconds(waitTime);

        FreeModePanelBackButton.SetActive(true);

        MapsPanel.SetActive(false);

        for (int i = 0; i < FreeModeMaps.Length; i++)
        {
            FreeModeMaps[i].SetActive(true);
        }

        MaskPanel.SetActive(true);

        MaskArea.SetActive(true);

        MapsPanel.SetActive(true);

    }



	/// <summary>
	/// Splits the button name on '_'; for example "Buy_Track3" gives ["Buy", "Track3"], and the
	/// second part is used as the store item id. It acts only when the prefix is "Buy" and the item
	/// is not yet bought.
	/// </summary>
	void BuyTrack(string val)
	{

		string[] nameParts = val.Split('_');



		if (nameParts[0] == "Buy" && (!StoreItemManager.IsBought(nameParts[1])))
		{



			// Both branches fill the same alert panel and then show it. They differ in texts and
			// in the name given to the alert button: "AlertButton" when affordable and
			// "LetsGetCoin" otherwise. Only the affordable branch stores the map name as the
			// panel's ItemFeature.
			if (StoreItemManager.CanAfford("FreeModeTracks", nameParts[1]))
			{

				InterfaceScript.instance.BlurBgPanel.GetComponent<BlurBgPanel>().ItemFeature = nameParts[1];

				InterfaceScript.instance.BlurBgPanel.transform.Find ("AlertPanel").Find ("InformationText").GetComponent<Text> ().text = XLocalization.Get ("AreYouSureYouWantToBuyThisItemText");

				InterfaceScript.instance.BlurBgPanel.transform.Find ("AlertPanel").Find ("Price").GetComponent<Text> ().text = "( " + XLocalization.Get ("PriceText") + ": " + StoreItemManager.PriceAsString ("FreeModeTracks", nameParts [1]) + " )";

				InterfaceScript.instance.BlurBgPanel.transform.Find ("AlertPanel").Find ("AlertButton").Find ("AlertText").GetComponent<Text> ().text = XLocalization.Get ("BuyText");

				InterfaceScript.instance.BlurBgPanel.GetComponent<BlurBgPanel>().AlertButton.name = "AlertButton";

				InterfaceScript.instance.BlurBgPanel.SetActive(true);

			}else
			{

				InterfaceScript.instance.BlurBgPanel.transform.Find("AlertPanel").Find("InformationText").GetComponent<Text>().text = XLocalization.Get("YouDontHaveEnoughCoin");

				InterfaceScript.instance.BlurBgPanel.transform.Find("AlertPanel").Find("AlertButton").Find ("AlertText").GetComponent<Text>().text = XLocalization.Get("WinCoinText");

				InterfaceScript.instance.BlurBgPanel.transform.Find ("AlertPanel").Find ("Price").GetComponent<Text> ().text = "( " + XLocalization.Get ("PriceText") + ": " + StoreItemManager.PriceAsString ("FreeModeTracks", nameParts [1]) + " )";

				InterfaceScript.instance.BlurBgPanel.GetComponent<BlurBgPanel>().AlertButton.name = "LetsGetCoin";

				InterfaceScript.instance.BlurBgPanel.SetActive(true);

			}



		}



	}



	/// <summary>
	/// Records a Start action with the current car and track, clears the RaceType and TrackNumber
	/// PlayerPrefs keys, and keeps trackNumber for later retries. BuildsManager.CurrentTrack is
	/// read before ActivateBuild runs. The build is activated only when an object named "Builds"
	/// exists. Analytics events are sent either way.
	/// </summary>
	public void StartFreeMode(int trackNumber)
	{

        CurrentBase.ActionType = CurrentBase.ActionTypes.Start;
        CurrentBase.LastRaceType = CurrentBase.RaceTypes.FreeMode;
        CurrentBase.LastCarModel = CarManager.CurrentCarModel;
        CurrentBase.LastCurrentTrack = BuildsManager.CurrentTrack;
        CurrentBase.TrackNumber = trackNumber;

        InterfaceScript.Log("[FreeModePanel] FreeMode TrackNumber:" + trackNumber + " için başlatılıyor.");

		PlayerPrefs.DeleteKey("RaceType");

		PlayerPrefs.DeleteKey("TrackNumber");



		TrackNumber = trackNumber;



		if (GameObject.Find("Builds"))
		{

			BuildsManager scnBuild = GameObject.Find("Builds").GetComponent<BuildsManager>();

            scnBuild.ActivateBuild(BuildsManager.RaceTypes.FreeMode, TrackNumber);

        }

        GoogleAnalytics.Client.SendEventHit("GameModes", CurrentBase.LastRaceType.ToString(), CurrentBase.LastCurrentTrack.name);
        GoogleAnalytics.Client.SendEventHit("Cars", CurrentBase.LastRaceType.ToString(), CurrentBase.LastCarModel.name);
    }

    /// <summary>
    /// Same context as StartFreeMode but with a Retry action and the stored TrackNumber. It sends
    /// the analytics events and then loads GameScreen; nothing here activates a build.
    /// </summary>
    public void RetryFreeMode()
    {
        CurrentBase.ActionType = CurrentBase.ActionTypes.Retry;
        CurrentBase.LastRaceType = CurrentBase.RaceTypes.FreeMode;
        CurrentBase.LastCarModel = CarManager.CurrentCarModel;
        CurrentBase.LastCurrentTrack = BuildsManager.CurrentTrack;
        CurrentBase.TrackNumber = TrackNumber;

        InterfaceScript.Log("[FreeModePanel] FreeMode TrackNumber:" + TrackNumber + " için başlatılıyor.");

        GoogleAnalytics.Client.SendEventHit("GameModes", CurrentBase.LastRaceType.ToString(), CurrentBase.LastCurrentTrack.name);
        GoogleAnalytics.Client.SendEventHit("Cars", CurrentBase.LastRaceType.ToString(), CurrentBase.LastCarModel.name);

        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScreen");
    }

    /// <summary>
    /// Records a Quit action with the stored TrackNumber and loads GameScreen without sending
    /// analytics events.
    /// </summary>
    public void QuitFreeMode()
    {
        CurrentBase.ActionType = CurrentBase.ActionTypes.Quit;
        CurrentBase.LastRaceType = CurrentBase.RaceTypes.FreeMode;
        CurrentBase.LastCarModel = CarManager.CurrentCarModel;
        CurrentBase.LastCurrentTrack = BuildsManager.CurrentTrack;
        CurrentBase.TrackNumber = TrackNumber;

        InterfaceScript.Log("[FreeModePanel] FreeMode TrackNumber:" + TrackNumber + " oyunundan çıkılıyor.");

        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScreen");
    }


}
