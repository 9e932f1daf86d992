using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The alert dialog: buy an item, or go to the market when the coins fall short. The quit prompt
/// renames AlertButton, so its press goes to InterfaceScript instead.
/// </summary>
public class BlurBgPanel : MonoBehaviour
{
    public GameObject InformationText, PriceText, AlertButton, AlertText;

    public string ItemFeature;

    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[BlurBgPanel] OnButton ile tetiklenen düğme: " + aButtonName);

        switch (aButtonName)
        {
            case "AlertButton":
                // The category is the one whose data node holds the item.
                foreach (KeyValuePair<string, DataNode> category in Data.Shared)
                {
                    if (category.Value.d.ContainsKey(ItemFeature))
                    {
                        StoreItemManager.Buy(category.Key, ItemFeature);
                        InterfaceScript.Log("[BlurBgPanel] " + ItemFeature + " satın alındı.");
                        break;
                    }
                }

                gameObject.SetActive(false);

                // Re-enabling the open list runs its OnEnable, which redraws the bought item.
                foreach (GameObject list in new[] { InterfaceScript.instance.FreeModePanel, InterfaceScript.instance.MissionsModePanel })
                {
                    if (list.activeSelf)
                    {
                        list.SetActive(false);
                        list.SetActive(true);
                    }
                }
                break;

            case "LetsGetCoin":
                gameObject.SetActive(false);
                InterfaceScript.instance.OnlyTopBarPanel();
                InterfaceScript.instance.GoToMenuPanel(InterfaceScript.instance.MarketPanel);
                break;
        }
    }

    /// <summary>
    /// Fills and opens the dialog as FreeModePanel.BuyTrack does: a buy prompt when the item is
    /// affordable, otherwise a "not enough coins" prompt that leads to the market.
    /// </summary>
    public void Offer(string category, string item)
    {
        bool canAfford = StoreItemManager.CanAfford(category, item);
        if (canAfford)
        {
            ItemFeature = item;
        }

        InformationText.GetComponent<Text>().text = XLocalization.Get(canAfford ? "AreYouSureYouWantToBuyThisItemText" : "YouDontHaveEnoughCoin");
        PriceText.GetComponent<Text>().text = "( " + XLocalization.Get("PriceText") + ": " + StoreItemManager.PriceAsString(category, item) + " )";
        AlertText.GetComponent<Text>().text = XLocalization.Get(canAfford ? "BuyText" : "WinCoinText");
        AlertButton.name = canAfford ? "AlertButton" : "LetsGetCoin";

        gameObject.SetActive(true);
    }
}
