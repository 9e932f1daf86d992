/*
 * Animates the top bar in by showing its items in steps, and keeps the coin label in sync with
 * GameData.cash. OnEnable hides every child and starts PanelSequence, which turns items on in
 * groups spaced by waitTime. Update runs on its own each frame and rewrites the TotalCoin text
 * under CoinsBgButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Xml.Serialization;

public class TopBarPanel : MonoBehaviour
{
    public GameObject TopBarBg, SettingsButton, RateButton, ShopBgButton, MoneyPlusButton, CoinsBgButton, DriftKingLogo, LeaderButton;
    /// <summary>
    /// Gap in scaled seconds between steps; at 0.05 the last item appears at 0.25 s.
    /// </summary>
    float waitTime = 0.05f;

    private void OnEnable()
    {
        InterfaceScript.Log("[TopBarPanel] TopBarPanel açıldı.");
        // Hiding everything first lets each re-enable replay the full reveal.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
        StartCoroutine(PanelSequence());
    }

	public void OnButton(string aButtonName)
	{
        InterfaceScript.Log("[TopBarPanel] OnButton ile tetiklenen düğme: " + aButtonName);
        switch (aButtonName)
        {
            case "RateButton":
                break;
            default:
                break;
        }
    }

    IEnumerator PanelSequence()
    {
        InterfaceScript.Log("[TopBarPanel] Sırayla ögeler ekleniyor.");
        TopBarBg.SetActive(true);
        SettingsButton.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        ShopBgButton.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        MoneyPlusButton.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        RateButton.SetActive(true);
        CoinsBgButton.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        // The leader button and the logo follow CloneController.GetState(), which is read once per
        // reveal.
        LeaderButton.SetActive(CloneController.GetState());
        yield return new WaitForSeconds(waitTime);
        DriftKingLogo.SetActive(CloneController.GetState());
        yield return new WaitForSeconds(waitTime);
    }

	//Her fram coins text güncellenir.
	void Update()
	{
		// Transform.Find also matches inactive children, so the label updates even before
		// CoinsBgButton is shown.
		if (CoinsBgButton.transform.Find("TotalCoin"))
		{
			CoinsBgButton.transform.Find("TotalCoin").GetComponent<Text>().text = GenericFunctionsScript.AddSeparatorInInt(GameData.cash, ".");
		}
	}
}
