/*
 * Shows the mission map list and starts, retries, advances or leaves mission races. Each enable
 * hides the panel's children and updates every map's button text, sprite, name and best score from
 * purchase state and PlayerPrefs. It then reports the summed best of the bought maps and reveals
 * the maps one by one. The race methods share the 1-based TrackNumber, and each stores it in
 * CurrentBase through SetBase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The mission list, made like FreeModePanel: each map's button, best score and price are
/// refreshed on every enable. Bought maps are "MissionSelect_<n>", the others "Buy_<map name>".
/// </summary>
public class MissionsModePanel : MonoBehaviour
{
    const string PanelName = "MissionsModePanel";

    public GameObject MissionsModePanelBackButton;

    /// <summary>
    /// Element i is map i+1, so its select button is MissionSelect_&lt;i+1&gt;, and GameInPanel
    /// finds the map at TrackNumber - 1.
    /// </summary>
    public GameObject[] MissionModeMaps;

    /// <summary>
    /// Closed marks a map that is not bought, Opened a bought map with a saved best score, and Next
    /// a bought map without one.
    /// </summary>
    public Sprite OpenedSprite, ClosedSprite, NextSprite;

    private int TrackNumber;

    float waitTime = 0.01f;

    void OnEnable()
    {
        InterfaceScript.Log("[MissionsModePanel] Açıldı.");
        GoogleAnalytics.Client.SendScreenHit(PanelName);

        foreach (Transform child in transform) { child.gameObject.SetActive(false); }

        float totalPoint = 0;

        for (int i = 0; i < MissionModeMaps.Length; i++)
        {
            Transform map = MissionModeMaps[i].transform;
            string mapName = map.name;
            // The button keeps whichever name the last refresh gave it, so both names are tried,
            // and each map needs a child with one of them.
            Transform button = map.Find("Buy_" + mapName);
            if (button == null)
            {
                button = map.Find("MissionSelect_" + (i + 1));
            }

            bool bought = StoreItemManager.IsBought(mapName);
            string price = StoreItemManager.PriceAsString("MissionModeTracks", mapName);
            float best = PlayerPrefs.GetFloat(mapName, 0);

            button.GetComponent<Button>().interactable = true;
            // A map that is not bought shows its price, or the free text when the price is "$0".
            button.Find("OnText").GetComponent<Text>().text = bought ? XLocalization.Get("PlayButtonText") : price == "$0" ? XLocalization.Get("FreeText") : price;
            // The score is rounded to seven zero-padded digits, so a best of 1234.6 shows as
            // 0001235.
            map.Find("BestScore").GetComponent<Text>().text = bought ? best.ToString("0000000") : "---";
            button.GetComponent<Image>().sprite = !bought ? ClosedSprite : PlayerPrefs.HasKey(mapName) ? OpenedSprite : NextSprite;
            // Renaming keeps the play or buy choice in OnButton in step with the purchase state.
            button.name = bought ? "MissionSelect_" + (i + 1) : "Buy_" + mapName;

            if (bought)
            {
                totalPoint += best;
            }
        }

        // The total is truncated to int: bests of 100.7 and 200.6 report 301.
        MyGameService.instance.ReportScoreToLeaderboard("MissionModeMaps", (int)totalPoint);

        StartCoroutine(PanelSequence());
    }

    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[MissionsModePanel] OnButton ile tetiklenen düğme: " + aButtonName);

        int number;
        // Substring(14) skips "MissionSelect_", so "MissionSelect_3" starts track 3, and a suffix
        // that is not a number does nothing.
        if (aButtonName.StartsWith("MissionSelect_") && int.TryParse(aButtonName.Substring(14), out number))
        {
            StartMissionMode(number);
            AdManager.instance.Initialize("MissionMode/PlayButton");
        }
        else if (aButtonName.StartsWith("Buy_") && !StoreItemManager.IsBought(aButtonName.Substring(4)))
        {
            InterfaceScript.instance.BlurBgPanel.GetComponent<BlurBgPanel>().Offer("MissionModeTracks", aButtonName.Substring(4));
        }
    }

    IEnumerator PanelSequence()
    {
        InterfaceScript.Log("[MissionsModePanel] Sırayla ögeler ekleniyor.");

        MissionsModePanelBackButton.SetActive(true);

        foreach (GameObject map in MissionModeMaps)
        {
            // Each map waits waitTime first, so with five maps the last one appears after at least
            // 0.05 seconds.
            yield return new WaitForSeconds(waitTime);
            map.transform.parent.gameObject.SetActive(true);
            map.SetActive(true);
        }
    }

    /// <summary>
    /// Like FreeModePanel.StartFreeMode: the state is stored before the build switches.
    /// </summary>
    public void StartMissionMode(int trackNumber)
    {
        TrackNumber = trackNumber;
        // SetBase runs before ActivateBuild, so LastCurrentTrack holds the track that was current
        // before the switch.
        SetBase(CurrentBase.ActionTypes.Start);

        InterfaceScript.Log("[MissionsModePanel] MissionMode TrackNumber:" + trackNumber + " için başlatılıyor.");

        PlayerPrefs.DeleteKey("RaceType");
        PlayerPrefs.DeleteKey("TrackNumber");

        if (GameObject.Find("Builds"))
        {
            GameObject.Find("Builds").GetComponent<BuildsManager>().ActivateBuild(BuildsManager.RaceTypes.MissionMode, TrackNumber);
        }

        CurrentBase.SendGameDatas();
    }

    public void RetryMissionMode()
    {
        SetBase(CurrentBase.ActionTypes.Retry);
        InterfaceScript.Log("[MissionsModePanel] MissionMode TrackNumber:" + TrackNumber + " için başlatılıyor.");
        CurrentBase.SendGameDatas();
        SceneManager.LoadScene("GameScreen");
    }

    public void QuitMissionMode()
    {
        SetBase(CurrentBase.ActionTypes.Quit);
        InterfaceScript.Log("[MissionsModePanel] MissionMode TrackNumber:" + TrackNumber + " oyunundan çıkılıyor.");
        SceneManager.LoadScene("GameScreen");
    }

    /// <summary>
    /// Goes on to the next map when it exists and is bought, otherwise back to the list.
    /// </summary>
    public void NextMissionMode()
    {
        // TrackNumber is 1-based, so MissionModeMaps[TrackNumber] is the next map: after map 2 of
        // 3 it checks map 3, and after map 3 it quits.
        if (TrackNumber < MissionModeMaps.Length && StoreItemManager.IsBought(MissionModeMaps[TrackNumber].name))
        {
            // The number is advanced before SetBase, so CurrentBase gets the number of the next
            // track.
            TrackNumber++;
            SetBase(CurrentBase.ActionTypes.Next);
            InterfaceScript.Log("[MissionsModePanel] MissionMode TrackNumber:" + TrackNumber + " sonraki görev açılıyor.");
            SceneManager.LoadScene("GameScreen");
        }
        else
        {
            QuitMissionMode();
        }
    }

    void SetBase(CurrentBase.ActionTypes action)
    {
        CurrentBase.ActionType = action;
        CurrentBase.LastRaceType = CurrentBase.RaceTypes.MissionMode;
        CurrentBase.LastCarModel = CarManager.CurrentCarModel;
        CurrentBase.LastCurrentTrack = BuildsManager.CurrentTrack;
        CurrentBase.TrackNumber = TrackNumber;
    }
}
