/*
 * Runs one timed zone-driving mission on a track. Init checks for a non-zero track number, then
 * builds the scene in order (track sides, track, music, car, shadow, zone pointer, camera), and
 * SetupRaceManager last derives the time limit and the allowed failures and sets isGameStarted,
 * which lets Update start. Each frame Update counts down, recomputes progress from the ZoneManager
 * collider counts, decides win or failure from completed and failed zone counts, refreshes the
 * zone UI and keeps only the first unfinished zone active. A win calls OpenNextLevel once, which
 * buys the next mission track if it is unbought and affordable.
 */
using System;
using UnityEngine;

public class MissionModeManager : MonoBehaviour
{
    public int TrackNumber = 1;
    public float TrackTime = 100f;
    public GameObject StartPoint;
    public float TimeLeft;
    public float Point;
    public int CompletedProgress;
    public bool isGameWin;
    public bool isGameFailed;
    public ZoneManager[] AllZones;
    private GameObject ZoneShapesList;
    private GameObject ZonePointer;
    private bool isGameStarted;
    private int TempLastPassedCount;
    private float NodeWaitingTime = 3f;
    /// <summary>
    /// Number of failed zones that ends the mission; SetupRaceManager replaces the default.
    /// </summary>
    private int WrongCount = 3;

    /// <summary>
    /// Static so other scripts can reach the spawned car; SetupCar assigns it.
    /// </summary>
    public static GameObject PlayerCar;
    private bool tempZero = true;
    private bool flagCheckZones = true;
    private bool flagNextLevel = true;
    private int LastOpened;
    /// <summary>
    /// Zone currently opened by CheckZones; static so other scripts can read it.
    /// </summary>
    public static ZoneManager LastOpenedZone;

    void Reset()
    {
        // Expects a name like "Track_5", giving 5; a name without an integer after the first '_'
        // throws.
        TrackNumber = int.Parse(name.Split('_')[1]);////////////Anadöngü için yapılıyor
        StartPoint = transform.FindChild("StartPoint").gameObject;
    }

    void Update()
    {
        if (isGameStarted){
            // At exactly zero seconds neither this block nor the timeout check below runs.
            if (TimeLeft >0)
            {
            TimeLeft -= Time.deltaTime;
            CompletedProgress = InProgress();
            // Failure needs exactly WrongCount failed zones, and a win already reached blocks it.
            if (GetFailedZonesCount() == WrongCount && !isGameWin)
            {
                isGameFailed = true;
            }else{
            // The mission counts as won once every zone is either completed or failed, as long as
            // it has not already failed.
            if (GetFailedZonesCount()+GetCompletedZonesCount() == AllZones.Length && !isGameFailed)
            {
                isGameWin = true;
                OpenNextLevel();
            }
            CheckChange();
            CheckZones();
           }
            }
            // Running out of time fails the mission and slows the game to a tenth of normal speed.
            if (TimeLeft <0 && !isGameWin)
            {
                
                isGameFailed = true;
                Time.timeScale = 0.1f;
            }
        }
        
        
        
    }

 public void Init()
    {
        // SetupShadow runs after SetupCar because it looks up the object tagged Player;
        // SetupCamera needs PlayerCar's COM child; SetupRaceManager comes last because it starts
        // the Update loop.
        if (CheckAll())
        {
            InterfaceScript.Log("[MissionModeManager] Track_" + TrackNumber + " Başlatılıyor.");
            SetupTrackSides();
            SetupMissionModeTrack();
            SetupMusic();
            SetupCar();
            SetupShadow();
             ZonePointer = Loader.LoadGameObject("Tracks/ZonePointer");
            ZonePointer.name = "ZonePointer";

            SetupCamera();
           

            SetupRaceManager();
        }
        else
        {
            InterfaceScript.LogWarning("[MissionModeManager] Başlatılamadı.");
        }
    }
      void SetupMusic(){
            Scripts.audioManager.SetMusicVolume("Bg_Music",0.3f);
        }
      
    /// <summary>
    /// The only check is that TrackNumber is non-zero.
    /// </summary>
    bool CheckAll()
    {
       
        // Oyun sahnesi kontrolü
        if (TrackNumber != 0)
        {
            InterfaceScript.Log("[MissionModeManager] Tüm kontroller başarılı.");
            return true;

        }
        InterfaceScript.Log("[MissionModeManager] Bazı nesneler yok veya bozuk. FreeMode başlatılamaz.");
        return false;
    }


    void SetupTrackSides()
    {
        GameObject TrackSides =  Loader.LoadGameObject("Tracks/MissionMode/TrackSide");
        TrackSides.name = "TrackSides";
        TrackSides.transform.parent = GameObject.Find("Builds").transform.Find("MissionMode/Tracks").transform;
        TrackSides.SetActive(true);
}
     void SetupShadow(){
         GameObject CarShadow =  Loader.LoadGameObject("CarCustomization/CarShadow");
         CarShadow.name = "CarShadow";
        CarShadow.GetComponent<ShadowFollowCar>().Car = GameObject.FindWithTag("Player").gameObject;//Arabaya parent yapılmaıyor
     }

    void SetupRoadPointer()
    {
    }
 

    void SetupMissionModeTrack()
    {
        
        InterfaceScript.Log("[MissionModeManager] Track açılıyor.");
        gameObject.SetActive(true);
        // StartPoint is located again here, so SetupCar can place the car even when Reset never
        // ran.
        StartPoint = transform.FindChild("StartPoint").gameObject;
   
    }


    void SetupCar()
    {
    PlayerCar = Instantiate(CarManager.CurrentCarModel);


    // Clears every position and rotation lock the car prefab may carry.
    PlayerCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    PlayerCar.transform.position = StartPoint.transform.position;
    PlayerCar.transform.rotation = StartPoint.transform.rotation;


    //riftControl eklenmesi
    if(PlayerCar.GetComponent<DriftControl>())
    {//Yoksa : Agar aynı collider varsa (Olmamalı) Hata verir
                // Existing DriftControl and ZoneTracker components are removed so the car ends up
                // with fresh ones.
                Destroy(PlayerCar.GetComponent<DriftControl>());
    }
    if(PlayerCar.GetComponent<ZoneTracker>())
    {//Yoksa
                Destroy(PlayerCar.GetComponent<ZoneTracker>());
    }
            PlayerCar.AddComponent<DriftControl>().enabled = true;
            PlayerCar.AddComponent<ZoneTracker>().enabled = true;
    

    PlayerCar.GetComponent<CarCustomizationManager>().EnablePhysic();
        
        switch(VehiclePhysics.CurrentVehiclePhysics) {
            case VehiclePhysics.VehiclePhysicsScripts.Default:
                break;
            case VehiclePhysics.VehiclePhysicsScripts.Rcc:
                // Under RCC physics the engine is toggled through KillOrStartEngine.
                PlayerCar.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
                break;
            default:
                break;
        }

    }
    
    void SetupCamera()
    {
        InterfaceScript.Log("[MissionModeManager] Camera ayarlanıyor.");
        CameraManager.instance.SetupMissionModeCamera(PlayerCar.transform.FindChild("COM").gameObject);
        CameraManager.instance.StartScene();
    }

    public void StartMissionMode()
    {
        InterfaceScript.Log("[MissionModeManager] Oyun başlıyor!");
        InterfaceScript.instance.StartMissionModeGame();
    }
    

    void SetupRaceManager()
    {

        ZoneShapesList = InterfaceScript.instance.GameInPanel.GetComponent<GameInPanel>().ZoneShapes.transform.Find("Viewport/List").gameObject;
        // The time limit is three seconds per waypoint collider, e.g. zones totalling 40 colliders
        // give 120 s.
        TrackTime = GetTotalWaypoint()*NodeWaitingTime;
        TimeLeft = TrackTime;


        // Allows 30 % of the zones to fail, rounded up, never fewer than 3: 12 zones give
        // ceil(3.6) = 4; 5 zones give ceil(1.5) = 2, raised to 3.
        int tempCount = Mathf.CeilToInt((AllZones.Length*30)/100f);
        WrongCount = (tempCount >= 3)?tempCount:3;

        isGameStarted = true;

    }
    void CheckChange()
    {
        int Current = GetCompletedZonesCount()+GetFailedZonesCount();
            // The UI updates only when the finished-zone count rises: Current zones get recoloured
            // and zone Current + 1 is marked as next.
            if (TempLastPassedCount < Current)
            {
                ZoneShapesList.GetComponent<ZoneShapeManager>().ChangeColors(Current);
                ZoneShapesList.GetComponent<ZoneShapeManager>().ChangeCurrent(Current + 1);
                TempLastPassedCount = Current;
            }
    }


    int GetCompletedZonesCount()
    {
       int completedCount =0;

        foreach(ZoneManager ZC in AllZones){
            if (ZC.isCompleted)
            {
                completedCount++;
            }
        }
        return completedCount;
    }

    int GetFailedZonesCount()
    {
        int failedCount =0;

        foreach (ZoneManager ZC in AllZones)
        {
            if (ZC.isFailed)
            {
                failedCount++;
            }
        }
        return failedCount;

    }
    
    int GetTotalWaypoint()
    {
        int count = 0;
        foreach (ZoneManager ZC in AllZones)
        {
            count += ZC.TotalColliderCount;
        }
        return count;
    }

    int GetTotalPassedWaypoint()
    {
        int count = 0;
        foreach (ZoneManager ZC in AllZones)
        {
            count += ZC.PassedColliderCount;
        }
        return count;
    }
     /// <summary>
     /// Point is 25 per passed collider; the percentage uses integer division, e.g. 7 of 40 gives
     /// 700 / 40 = 17. The total collider count must be non-zero.
     /// </summary>
     int InProgress()
    {
        Point = GetTotalPassedWaypoint() * 25;
        return (GetTotalPassedWaypoint() * 100)/GetTotalWaypoint();
    }

    /// <summary>
    /// Moves forward at most one zone per frame from LastOpened. While that zone is unfinished it
    /// stays active, the pointer moves onto it and every later zone is deactivated. Once the last
    /// zone is finished, the checks stop.
    /// </summary>
    void CheckZones(){
        if(flagCheckZones){
           int i = LastOpened;
                if(!AllZones[i].isCompleted && !AllZones[i].isFailed){
                    //İlk tamamlanmamış bölgeyi aktif yap, aktif kalmayacak


                    AllZones[i].gameObject.SetActive(true);
                    LastOpenedZone = AllZones[i];
                    ZonePointer.transform.position = LastOpenedZone.gameObject.transform.position;
                    for (int y=i+1; y<AllZones.Length; y++){//Önünde olanları inactive et
                        AllZones[y].gameObject.SetActive(false);

                    }
                }else{
                     if(LastOpened+1<AllZones.Length){
                    LastOpened++;
                     }
                    else{
                        flagCheckZones = false;
                        
                     }
                  
                }
        }
    }


    /// <summary>
    /// Runs once per manager because of flagNextLevel. The next level is TrackNumber + 1, and its
    /// map sits at index TrackNumber in MissionModeMaps, e.g. track 3 leads to MissionModeMaps[3].
    /// </summary>
    public void OpenNextLevel()
    {
        if(flagNextLevel){
            flagNextLevel = false;
            int curLevel = TrackNumber + 1;

        if (curLevel >= 1 &&
           curLevel <= InterfaceScript.instance.MissionsModePanel.GetComponent<MissionsModePanel>().MissionModeMaps.Length &&
            InterfaceScript.instance.MissionsModePanel.GetComponent<MissionsModePanel>().MissionModeMaps[curLevel-1])
        {
             
        string curName = InterfaceScript.instance.MissionsModePanel.GetComponent<MissionsModePanel>().MissionModeMaps[curLevel-1].name;
        InterfaceScript.Log("LEVEL ISMI:" + curName);
        // The next track is bought with in-game money only when it is not already owned and the
        // MissionModeTracks price is affordable; otherwise nothing happens.
        if (!StoreItemManager.IsBought(curName) && StoreItemManager.CanAfford("MissionModeTracks", curName) ) {//Para Yetiyor mu?
                         StoreItemManager.Buy("MissionModeTracks", curName);//Parayı üstün Satın al
                        
                   }
        }
        }
     }
}
