/*
 * Holds race state in statics: track, car, pending action and mode. One instance persists across
 * scene loads. SendGameDatas sends two Google Analytics events naming the last track and car, so
 * both must be set first.
 */
using UnityEngine;

public class CurrentBase : MonoBehaviour {

	public static CurrentBase Instance;
	public static int TrackNumber;
	public static GameObject LastCurrentTrack;
	public static GameObject LastCarModel;

	//Game Flow
	public enum ActionTypes
	{

		Quit,
		Retry,
		Next,
		Start,
		None

	}

	public static ActionTypes ActionType = ActionTypes.None;

	//Game Modes
	public enum RaceTypes
	{

		FreeMode,
		MissionMode,
		OnlineMode,
		None

	}

	public static RaceTypes LastRaceType = RaceTypes.None;

	void Awake () {
		
		if (Instance == null) {
			
			Instance = this;
			
			DontDestroyOnLoad (this.gameObject);
			
		} else {
			
			// A later copy, such as one from a reloaded scene, is removed at once so the first
			// instance stays.
			DestroyImmediate (this.gameObject);
			
		}

	}

	public static void SendGameDatas()
	{
		
		GoogleAnalytics.Client.SendEventHit ("GameModes",LastRaceType.ToString(),LastCurrentTrack.name);
		GoogleAnalytics.Client.SendEventHit ("Cars",LastRaceType.ToString(),LastCarModel.name);

	}
}
