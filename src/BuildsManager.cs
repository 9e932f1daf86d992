/*
 * Starts a race on one track. ActivateBuild records the race type and track in static fields and
 * shows only that track among all free and mission tracks. A mission track is handed to its
 * MissionModeManager. A free track instead gets a copy of the current car at its StartPoint, with
 * drift and zone tracking added and the camera following the car's COM child.
 */
using UnityEngine;

/// <summary>
/// Shows one track under Builds (FreeMode/Tracks/Track_n or MissionMode/Tracks/Track_n) and
/// starts the race on it.
/// </summary>
public class BuildsManager : MonoBehaviour
{
    public enum RaceTypes
    {
        FreeMode,
        MissionMode
    }

    public static RaceTypes CurrentRaceType;

    public static GameObject CurrentTrack;

    void Awake()
    {
        // Free ride 1 is the current track until a build is activated.
        CurrentTrack = transform.Find("FreeMode/Tracks/Track_1").gameObject;
    }

    public void ActivateBuild(RaceTypes type, int number)
    {
        InterfaceScript.Log("[BuildsManager] " + type + " Track_" + number + " açılıyor.");

        CurrentRaceType = type;
        // The path comes from the enum name: MissionMode with 2 gives
        // "MissionMode/Tracks/Track_2".
        CurrentTrack = transform.Find(type + "/Tracks/Track_" + number).gameObject;

        foreach (string mode in new[] { "FreeMode", "MissionMode" })
        {
            foreach (Transform track in transform.Find(mode + "/Tracks"))
            {
                track.gameObject.SetActive(track.gameObject == CurrentTrack);
            }
        }

        if (type == RaceTypes.MissionMode)
        {
            MissionModeManager mission = CurrentTrack.GetComponent<MissionModeManager>();
            // Init runs before StartMissionMode; this method spawns no car for mission tracks.
            mission.Init();
            mission.StartMissionMode();
            return;
        }

        Transform startPoint = CurrentTrack.transform.Find("StartPoint");
        GameObject car = Instantiate(CarManager.CurrentCarModel);
        car.transform.position = startPoint.position;
        car.transform.rotation = startPoint.rotation;
        car.AddComponent<DriftControl>();
        car.AddComponent<ZoneTracker>();
        car.GetComponent<CarCustomizationManager>().EnablePhysic();

        CameraManager.instance.SetupMissionModeCamera(car.transform.Find("COM").gameObject);
        CameraManager.instance.StartScene();

        InterfaceScript.instance.StartFreeModeGame();
    }
}
