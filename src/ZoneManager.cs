/*
 * Tracks one drift zone or path built from numbered child waypoints. Awake turns each waypoint
 * under the Nodes child into a trigger box and stores them in number order. ZoneTracker then
 * reports contacts through AddPassed, which accepts only the next waypoint in sequence. Each
 * Update derives from the passed list whether the car is inside, the percentage done, and the next
 * and trailing nodes. For Zone types, Update also runs a countdown that marks the zone failed when
 * time runs out. Once the zone is completed or failed, the child sprite is tinted toward the
 * matching colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// This class for level management.
/// </summary>

public class ZoneManager : MonoBehaviour {


    public enum ZoneTypes
    {
        Zone,
        Path, Decor, RideModeSpecialZone
    }
    public enum ZoneShapes
    {
        Zone90,
        Zone180,
        Zone360,
        ZoneS,
        ZoneBoxes,
        None
    };
    public ZoneTypes ZoneType = ZoneTypes.Path;
    public ZoneShapes ZoneShape = ZoneShapes.None;
    const string NODE_TAG = "Waypoint";

    public Vector3 ColliderSize = new Vector3(5, 5, 5);
    public float MaxDistance = 100.00f;

    private GameObject CollidersRoot;
    private GameObject PlayerCar;


    public GameObject NextNode;

    public GameObject PreviousNode;


    public bool isCompleted;

    public bool isFailed;

    public bool isCarInZone;

    public bool isCarDrifting;

    /// <summary>
    /// Percentage of waypoints passed, from 0 to 100, recomputed every Update. For example, 3 of 12
    /// passed gives 25.
    /// </summary>
    public float isProgressCompleted;

    private float PerWaitingTime = 0.2f;
    /// <summary>
    /// Seconds allowed to finish a Zone, set in Awake from the waypoint count and shape. TimeLeft
    /// is reset to this value whenever the countdown is armed.
    /// </summary>
    private float WaitingTime;
    private float TimeLeft = 3f;

    public int TotalColliderCount;
    public int PassedColliderCount;

    List<GameObject> PassedList;
    List<GameObject> TotalList;

    public Color FailedColor = Color.red;
    public Color CompletedColor = Color.green;
    public Color NormalColor = Color.yellow;
    [Header("Color Settings")]
    Color CurrentColor;
    /// <summary>
    /// True while the countdown still needs arming. Update clears it when timing starts, and
    /// ResetColliders sets it again.
    /// </summary>
    bool timeFlag = true;

    void Awake()
    {

        CollidersRoot = transform.FindChild("Nodes").gameObject;

        TotalList = new List<GameObject>();
        PassedList = new List<GameObject>();

        int maxNumber = CollidersRoot.transform.childCount;

        if (ZoneType == ZoneTypes.Zone && ZoneShape == ZoneShapes.Zone360)
        {
            // For a 360 zone, the last three children of Nodes are left out. They get no collider
            // and do not count toward completion.
            maxNumber = maxNumber - 3;
        }

        for (int i = 0; i < maxNumber; i++)
        {
            // Waypoints are found by the names "Waypoint 1", "Waypoint 2" and so on. Every number
            // from 1 to the count must exist as a child, and the list order then matches the
            // numbers AddPassed parses.
            GameObject waypoint = CollidersRoot.transform.FindChild("Waypoint " + (i + 1)).gameObject;
            waypoint.tag = NODE_TAG;
            waypoint.gameObject.AddComponent<BoxCollider>().enabled = true;
            waypoint.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            waypoint.gameObject.GetComponent<BoxCollider>().size = ColliderSize;
            TotalList.Add(waypoint.gameObject);

            if (ZoneType == ZoneTypes.Path)
            {
            }

        }

        TotalColliderCount = TotalList.Count;
        float time = 1.0f;

        switch (ZoneShape)
        {
            case ZoneShapes.Zone180:
                time = 2.5f;
                break;
            case ZoneShapes.Zone360:
                time = 3.0f;
                break;
            case ZoneShapes.Zone90:
                time = 1.0f;
                break;
            case ZoneShapes.ZoneBoxes:
                time = 1.0f;
                break;
            case ZoneShapes.ZoneS:
                time = 2.0f;
                break;
            default:
                time = 1.0f;
                break;
        }

        // Worked example: 10 waypoints in a Zone180 give 10 × 0.2 × 2.5 = 5 seconds.
        WaitingTime = TotalColliderCount * PerWaitingTime * time;
        TimeLeft = WaitingTime;

        CurrentColor = NormalColor;
        if (GetComponentInChildren<SpriteRenderer>())
        {
            GetComponentInChildren<SpriteRenderer>().color = CurrentColor;
        }
    }


    void Update()
    {
        if (MissionModeManager.PlayerCar != null)
        {
            isCarDrifting = MissionModeManager.PlayerCar.GetComponent<DriftControl>().isDrifting;
        }

        // The car counts as inside only once something has been passed, and AddPassed only ever
        // puts Waypoint 1 first.
        if (PassedList.Count != 0 && PassedList[0].name == "Waypoint 1")
        {

            isCarInZone = true;

            if (ZoneType == ZoneTypes.Zone)
            {
                if (timeFlag)
                {
                    TimeLeft = WaitingTime;
                    timeFlag = false;
                }

                // Completion is checked only while time remains. When time reaches zero, Failed is
                // called, and it does nothing if the zone has already completed.
                if (TimeLeft > 0.0f)
                {
                    TimeLeft -= Time.deltaTime;

                    if (TotalList.Count == PassedList.Count && !isFailed)
                    {
                        isCompleted = true;
                    }
                }
                else
                {
                    Failed();
                }
            }
            else if (ZoneType == ZoneTypes.Path)
            {
                if (TotalList.Count == PassedList.Count && !isFailed)
                {
                    isCompleted = true;
                }
            }

        }

        if (PassedList.Count == 0)
        {
            isCarInZone = false;
        }

        PassedColliderCount = PassedList.Count;

        // NextNode is the waypoint after the last one passed. With 3 passed it is TotalList[3],
        // which is Waypoint 4. Once every waypoint is passed, it is null.
        if (PassedColliderCount + 1 <= TotalList.Count)
        {
            NextNode = TotalList[PassedColliderCount];
        }
        else if (PassedColliderCount + 1 > TotalList.Count)
        {
            NextNode = null;
        }

        // PreviousNode trails five behind the passed count: with 8 passed it is TotalList[3]. It
        // stays null until at least 6 have been passed.
        if (PassedColliderCount - 5 >= 1)
        {
            PreviousNode = TotalList[PassedColliderCount - 5];
        }
        else if (PassedColliderCount - 5 < 1)
        {
            PreviousNode = null;
        }

        isProgressCompleted = ((float)PassedList.Count / TotalList.Count) * 100.0f;

        if (isCompleted && GetComponentInChildren<SpriteRenderer>() && !isFailed)
        {
            // Each frame moves the tint halfway toward the target, so it approaches that colour
            // quickly over successive frames.
            CurrentColor = Color.Lerp(CurrentColor, CompletedColor, 0.5f);
            GetComponentInChildren<SpriteRenderer>().color = CurrentColor;
        }
        else if (isFailed && GetComponentInChildren<SpriteRenderer>() && !isCompleted)
        {
            CurrentColor = Color.Lerp(CurrentColor, FailedColor, 0.5f);
            GetComponentInChildren<SpriteRenderer>().color = CurrentColor;
        }

    }

    void CheckDistance()
    {
    }

    /// <summary>
    /// Called on every physics step a trigger is touched. Each accepted waypoint has its collider
    /// disabled so it is not reported again.
    /// </summary>
    public void AddPassed(GameObject val)
    {
        if (isCompleted)
        {
            return;
        }


        if (PassedList.Count > 0)
        {
            // Both numbers are parsed from the object names, so every waypoint must be named
            // "Waypoint N" with an integer N.
            int listCount = int.Parse(PassedList[PassedList.Count - 1].name.Replace("Waypoint ", string.Empty).Trim());
            int calcCount = int.Parse(val.name.Replace("Waypoint ", string.Empty).Trim());

            // Only the immediate successor is accepted. After Waypoint 4, Waypoint 5 is added,
            // while touching Waypoint 7 calls Failed.
            if (calcCount > listCount && (calcCount - listCount == 1))
            {
                val.GetComponent<BoxCollider>().enabled = false;

                PassedList.Add(val);
            }
            else
            {
                Failed();
            }
        }
        else
        {
            // Before anything has been passed, only Waypoint 1 starts the run, and touching any
            // other waypoint is ignored.
            if (val.name == "Waypoint 1")
            {
                val.GetComponent<BoxCollider>().enabled = false;
                PassedList.Add(val);
            }
        }
    }

    /// <summary>
    /// For Zone types, clears progress, re-enables every waypoint collider and re-arms the
    /// countdown so the run can start over. A completed zone is left unchanged.
    /// </summary>
    void ResetColliders()
    {
        if (isCompleted)
        {
            return;
        }


        if (ZoneType == ZoneTypes.Zone)
        {
            InterfaceScript.Log("Tüm liste temizlendi");

            PassedList.Clear();

            foreach (GameObject child in TotalList)
            {
                child.GetComponent<BoxCollider>().enabled = true;
            }

            timeFlag = true;
        }
        else if (ZoneType == ZoneTypes.Path)
        {
        }
    }

    /// <summary>
    /// Only Zone types can be marked failed, and never once they have completed.
    /// </summary>
    void Failed()
    {
        if (isCompleted)
        {
            return;
        }

        if (ZoneType == ZoneTypes.Zone)
        {
            isFailed = true;
        }
        else if (ZoneType == ZoneTypes.Path)
        {
        }
    }


}
