/*
 * Drives an in-app store panel. On enable it starts the billing service, hides every child and
 * reveals the offer buttons one at a time. While the panel is active, each frame it refreshes
 * every item's price label and enables the item buttons only when billing is ready. A button press
 * looks up the product id for the button's name in the shared MarketItems config and starts a
 * purchase, first registering a one-shot result handler. That handler grants coins or adds item
 * names to GameData.boughtShopItems, turns ads off and saves the user data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


     

     public class MarketPanel : BaseIOSFeaturePreview {
          private const string PanelName = "MarketPanel";
     public GameObject VideoCoinButton;
          public GameObject MarketPanelBackButton;
          public GameObject RestoreButton;
          /// <summary>
          /// Badges that PanelSequence shows all at once, after every item has appeared.
          /// </summary>
          public GameObject[] NoAdsBadgets;
          public GameObject[] InAppItems;

          /// <summary>
          /// Delay in seconds between reveal steps; with six items PanelSequence waits seven times,
          /// about 0.21 s before the badges and back button appear.
          /// </summary>
          float waitTime=0.03f;

                    void Awake() { 
                    
         UM_InAppPurchaseManager.OnBillingConnectFinishedAction +=OnConnectFinished;   
         

           
                            }
          void Update(){
              
              if(gameObject.activeSelf){
                  bool isInited=UM_InAppPurchaseManager.instance.IsInited;
                for(int i=0;i<InAppItems.Length;i++){
                    
                    // A button becomes clickable only when the billing service reports it is
                    // initialised and CloneController.GetState() is true; SetPrice runs every
                    // frame so labels catch up once product data arrives.
                    InAppItems[i].GetComponentInChildren<Button>().interactable=(isInited&&CloneController.GetState());
                    SetPrice(InAppItems[i]);
                    
                }
                
              }
            
          }

          void OnEnable(){
                    InterfaceScript.Log("[MarketPanel] Açıldı.");
                 
                 GoogleAnalytics.Client.SendScreenHit("MarketPanel");
                 // This handler removes itself after the first connection result, so each OnEnable
                 // logs one outcome; subscribing before Init lets a result raised during Init
                 // still reach it.
                 UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
                 UM_InAppPurchaseManager.instance.Init();
                 bool isInited=UM_InAppPurchaseManager.instance.IsInited;
                for(int i=0;i<InAppItems.Length;i++){
                    
                    // Buttons start disabled on every opening; Update enables them on a later
                    // frame once the conditions hold.
                    InAppItems[i].GetComponentInChildren<Button>().interactable=false;
                    SetPrice(InAppItems[i]);
                    
                }
                     //Panel Açılırken bütün ögelerin görünürlüğü false olarak set edilir
                foreach (Transform child in transform)
                    {
                        // Every child is hidden, including the back and restore buttons, so
                        // PanelSequence controls what appears and in which order.
                        child.gameObject.SetActive(false);
                    }

                     StartCoroutine(PanelSequence());//Eklenme Animasyonu
          }

          /// <summary>
          /// aButtonName must match both a case below and a key under MarketItems in Data.Shared;
          /// any other name only logs and subscribes the result handler.
          /// </summary>
          public void OnButton(string aButtonName){
                    InterfaceScript.Log ("[MarketPanel] OnButton ile tetiklenen düğme: " + aButtonName);// İsmi Store'daki ismiyle aynı olmalı
                    // Subscribes before Purchase is called so the result cannot arrive unhandled;
                    // OnPurchaseFlowFinishedAction unsubscribes itself when it runs.
                    UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction +=OnPurchaseFlowFinishedAction;    
                    switch (aButtonName) {
                    case "MarketItem1":
                        // The button name selects the config entry, whose ItemId string is the
                        // store product id, e.g. "MarketItem2" resolves to MarketItems →
                        // MarketItem2 → ItemId.
                        UM_InAppPurchaseManager.instance.Purchase(Data.Shared["MarketItems"].d[aButtonName].d["ItemId"].s);
                        break;
case "MarketItem2":
                        UM_InAppPurchaseManager.instance.Purchase(Data.Shared["MarketItems"].d[aButtonName].d["ItemId"].s);
                        break;
                    case "MarketItem3":
                        UM_InAppPurchaseManager.instance.Purchase(Data.Shared["MarketItems"].d[aButtonName].d["ItemId"].s);
                        break;
                    case "MarketItem4":
                        UM_InAppPurchaseManager.instance.Purchase(Data.Shared["MarketItems"].d[aButtonName].d["ItemId"].s);
                        break;
                    case "MarketItem5":
                        UM_InAppPurchaseManager.instance.Purchase(Data.Shared["MarketItems"].d[aButtonName].d["ItemId"].s);
                        break;
                    case "MarketItem6":
                        UM_InAppPurchaseManager.instance.Purchase(Data.Shared["MarketItems"].d[aButtonName].d["ItemId"].s);
                        break;
                    case "RestoreButton":
                        IOSInAppPurchaseManager.instance.RestorePurchases();
                        break;
                    default:
                        break;
              }
          }

     /// <summary>
     /// Coroutine started by OnEnable: video coin button first, then each InAppItems entry in array
     /// order with a waitTime pause after each, then the badges at once.
     /// </summary>
     private IEnumerator PanelSequence(){
          InterfaceScript.Log("[MarketPanel] Sırayla ögeler ekleniyor.");
                    //Sırasıyla Eleman Ekleme Animasyonu
                    VideoCoinButton.SetActive(true);
                    yield return new WaitForSeconds(waitTime);
                    for(int i=0; i<InAppItems.Length ;i++){
                        InAppItems[i].SetActive (true);
                        yield return new WaitForSeconds(waitTime);
                    }

                     foreach(GameObject badget in NoAdsBadgets)
                     {
                          badget.SetActive (true);
                     }

                    // The restore button is kept hidden at the end of the sequence; the back
                    // button appears last.
                    RestoreButton.SetActive (false);
                     MarketPanelBackButton.SetActive (true);
     }

     /// <summary>
     /// The item's GameObject name is its MarketItems key, and the label is found at the child path
     /// "&lt;name&gt;/Text" below the item itself.
     /// </summary>
     void SetPrice(GameObject go){
          go.transform.Find(go.name+"/Text").GetComponent<UnityEngine.UI.Text>().text ="$ "+ Data.Shared["MarketItems"].d [go.name].d ["CashPrice"].f+" USD";
                // The label ends up showing the store's LocalizedPrice for the product whose id is
                // the item's configured ItemId, replacing the USD text written just above.
                go.transform.Find(go.name+"/Text").GetComponent<UnityEngine.UI.Text>().text =UM_InAppPurchaseManager.instance.GetProductById(Data.Shared["MarketItems"].d [go.name].d ["ItemId"].s).LocalizedPrice;
     
     }

     void OnConnectFinished(UM_BillingConnectionResult result) {
     if (result.isSuccess) {
     } else {
         
     }

    
}

     /// <summary>
     /// One-shot purchase result handler; it matches on the store product id, not the button name,
     /// and a failed result or an unlisted id changes nothing.
     /// </summary>
     void OnPurchaseFlowFinishedAction (UM_PurchaseResult result) {
               
               // Unsubscribing first keeps one handler registration per purchase started from
               // OnButton.
               UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -=OnPurchaseFlowFinishedAction;    
               if(result.isSuccess) {

                    switch (result.product.id) {
                    // Each coin pack adds its amount to GameData.cash, turns ads off, saves, then
                    // asks the game service to check the "Coins" achievement.
                    case "coin_1": InterfaceScript.Log ("[MarketPanel] Kullanıcı 100.000 Coin satın aldı."); GameData.cash += 100000; Data.isAdActive = false; UserData.Save(); MyGameService.instance.CheckAndUnlockAchievement("Coins");
                break;
                    case "coin_2": InterfaceScript.Log ("[MarketPanel] Kullanıcı 500.000 Coin satın aldı."); GameData.cash += 500000; Data.isAdActive = false; UserData.Save(); MyGameService.instance.CheckAndUnlockAchievement("Coins");
                break;
                    case "coin_3": InterfaceScript.Log ("[MarketPanel] Kullanıcı 1.000.000 Coin satın aldı."); GameData.cash += 1000000; Data.isAdActive = false; UserData.Save(); MyGameService.instance.CheckAndUnlockAchievement("Coins");
                break;
                    case "all_features": InterfaceScript.Log ("[MarketPanel] Kullanıcı tüm özellikleri satın aldı."); BuyAllFeatures();
                break;
                    case "all_maps": InterfaceScript.Log ("[MarketPanel] Kullanıcı tüm haritaları açtı."); BuyAllMaps();
                         MyGameService.instance.CheckAndUnlockAchievement("FreeRideMaps");
                              MyGameService.instance.CheckAndUnlockAchievement("ChallengeModeMaps");
                break;
                    case "all_cars": InterfaceScript.Log ("[MarketPanel] Kullanıcı tüm arabaları açtı."); BuyAllCars();
                         MyGameService.instance.CheckAndUnlockAchievement("AllCars");
                         break;
                    }

                } else {
               }
     }

     /// <summary>
     /// Adds 30 body colours, 11 body textures, 20 wheel models and 21 wheel colours (82 names, all
     /// numbered from 1) before turning ads off and saving.
     /// </summary>
     void BuyAllFeatures(){
         for(int i=1;i<31;i++)
                        {
                            GameData.boughtShopItems.Add("CarBodyColor"+ i.ToString());
                        }

                         for(int i=1;i<12;i++)
                        {
                            GameData.boughtShopItems.Add("CarBodyTexture"+ i.ToString());
                        }

                         for(int i=1;i<21;i++)
                        {
                            GameData.boughtShopItems.Add("CarWheelModel"+ i.ToString());
                        }

                         for(int i=1;i<22;i++)
                        {
                            GameData.boughtShopItems.Add("CarWheelModelColor"+ i.ToString());
                        }

                        Data.isAdActive = false;
                        UserData.Save ();//Kayıt
     }

     /// <summary>
     /// Adds 14 free-mode and 20 mission-mode track names, numbered from 1, then turns ads off and
     /// saves.
     /// </summary>
     void BuyAllMaps(){
         for(int i=1;i<15;i++)
                        {
                            GameData.boughtShopItems.Add("FreeModeTrack" +i.ToString());
                        }
                        for(int i=1;i<21;i++)
                        {
                            GameData.boughtShopItems.Add("MissionModeTrack" + i.ToString());
                        }
                        Data.isAdActive = false;
                        UserData.Save ();//Kayıt
     }

     /// <summary>
     /// Adds a fixed set of 15 car model names, then turns ads off and saves.
     /// </summary>
     void BuyAllCars(){
         
          GameData.boughtShopItems.Add("CarModel8");
                            GameData.boughtShopItems.Add("CarModel13");
                            GameData.boughtShopItems.Add("CarModel4");
                            GameData.boughtShopItems.Add("CarModel3");
                            GameData.boughtShopItems.Add("CarModel22");
                            GameData.boughtShopItems.Add("CarModel14");
                            GameData.boughtShopItems.Add("CarModel10");
                            GameData.boughtShopItems.Add("CarModel17");
                            GameData.boughtShopItems.Add("CarModel16");
                            GameData.boughtShopItems.Add("CarModel6");
                            GameData.boughtShopItems.Add("CarModel12");
                            GameData.boughtShopItems.Add("CarModel25");
                            GameData.boughtShopItems.Add("CarModel11");
                            GameData.boughtShopItems.Add("CarModel1");
                            GameData.boughtShopItems.Add("CarModel7");
                        Data.isAdActive = false;
                        UserData.Save ();//Kayıt
     }

     /// <summary>
     /// Handler for the connection started in OnEnable; it removes itself so it fires once per
     /// opening and only logs the outcome.
     /// </summary>
     void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
                        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;    
                        if(result.isSuccess) {
                                   Debug.Log ("Connected");
                        } else {
                                   Debug.Log ("Failed to connect");
                        }
     }
}
