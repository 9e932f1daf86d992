using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race HUD. In a mission it shows the time, progress and points, and ends the race once:
/// WinPanel on a win, LostPanel on a failure.
/// </summary>
public class GameInPanel : MonoBehaviour
{
    public GameObject PauseButton, ZoneShapes, TimeLeftText, ProgressText, PointText;

    // The mission whose ending has been shown; its flags stay set, so it is not shown again.
    private MissionModeManager endedMission;

    public void PauseSetUI(bool val)
    {
        PauseButton.SetActive(val);
    }

    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[GameInPanel] OnButton ile tetiklenen düğme: " + aButtonName);
    }

    void Update()
    {
        MissionModeManager mission = BuildsManager.CurrentTrack.GetComponent<MissionModeManager>();
        if (mission == null || mission == endedMission)
        {
            return;
        }

        TimeLeftText.GetComponent<Text>().text = (mission.TimeLeft > 0 ? Mathf.CeilToInt(mission.TimeLeft) : 0).ToString();
        ProgressText.GetComponent<Text>().text = mission.CompletedProgress + "%";
        PointText.GetComponent<Text>().text = mission.Point.ToString("0");

        if (mission.isGameWin)
        {
            endedMission = mission;
            WinPanel win = InterfaceScript.instance.WinPanel.GetComponent<WinPanel>();
            win.DriftPoint = mission.Point;
            win.TotalCoin = mission.Point;
            win.BonusPoint = 0;
            win.BonusEarnCoin = 0;

            // The best score is kept under the map's name, as the mission list reads it.
            string map = InterfaceScript.instance.MissionsModePanel.GetComponent<MissionsModePanel>().MissionModeMaps[mission.TrackNumber - 1].name;
            win.isNewRecord = !PlayerPrefs.HasKey(map) || mission.Point > PlayerPrefs.GetFloat(map, 0);
            if (win.isNewRecord)
            {
                PlayerPrefs.SetFloat(map, mission.Point);
            }

            GameData.cash += (int)win.TotalCoin;
            UserData.Save();
            InterfaceScript.Log("[GameInPanel] Görev kazanıldı, puan: " + mission.Point);

            gameObject.SetActive(false);
            InterfaceScript.instance.WinPanel.SetActive(true);
        }
        else if (mission.isGameFailed)
        {
            endedMission = mission;
            InterfaceScript.Log("[GameInPanel] Görev başarısız.");

            gameObject.SetActive(false);
            InterfaceScript.instance.LostPanel.SetActive(true);
        }
    }
}
