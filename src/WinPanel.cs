/*
 * Plays the win panel as a short staged reveal. OnEnable hides every child and starts
 * PanelSequence. PanelSequence turns the score rows on one after another, writing each value
 * through WritePoint. It ends by showing either NewPanel or the next, retry and main buttons,
 * depending on Data.isAdActive. The public point and coin fields and isNewRecord must be set
 * before the object is enabled, because the sequence reads them while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
// ReSharper disable CompareOfFloatsByEqualityOperator

public class WinPanel : MonoBehaviour
{
    [SerializeField] public GameObject GamePauseText;
    [SerializeField] public GameObject DriftPointBg;
    [SerializeField] public GameObject DriftPointBgNewRecord;
    [SerializeField] public GameObject BonusPointBg;
    [SerializeField] public GameObject BonusEarnCoinBg;
    [SerializeField] public GameObject TotalCoinBg;
    [SerializeField] public GameObject BottomLine;
    [SerializeField] public GameObject TopLine;
    [SerializeField] public GameObject NewPanel;
    [SerializeField] public GameObject NewCoinText;
    [SerializeField] public GameObject WinPanelNextLevelButton;
    [SerializeField] public GameObject WinPanelRetryButton;
    [SerializeField] public GameObject WinPanelMainButton;
    /// <summary>
    /// Controls whether the new-record badge next to the drift score is shown. It is read once at
    /// the start of each sequence.
    /// </summary>
    [HideInInspector] public bool isNewRecord;
    [SerializeField] public float DriftPoint;
    [SerializeField] public float BonusPoint;
    [SerializeField] public float BonusEarnCoin;
    [SerializeField] public float TotalCoin;
    private const string PanelName = "WinPanel";
	/// <summary>
	/// Pause in seconds between reveal steps. Each WaitForSeconds lasts at least one frame, so the
	/// six waits still take about six frames.
	/// </summary>
	private float waitTime = 0.01f;
	
    private void OnEnable()
    {
        InterfaceScript.Log("[WinPanel] Açıldı.");
        GoogleAnalytics.Client.SendScreenHit(PanelName);

		// Every direct child is hidden first, so each time the panel is enabled the reveal starts
		// from a blank state rather than showing the previous rows.
		foreach(Transform child in transform) 
		{
		          child.gameObject.SetActive (false);
		}
        StartCoroutine(PanelSequence());
    }

    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[WinPanel] OnButton ile tetiklenen düğme: " + aButtonName);
        switch (aButtonName)
        {
            case "asd":
                break;
        }
    }

    private IEnumerator PanelSequence()
    {
	
        InterfaceScript.Log("[WinPanel] Sırayla ögeler ekleniyor.");
        // The coin text is the total multiplied by the ad manager's multiplier, with two decimals:
        // for example, 12.5 × 2 shows "25.00". The ".00" format prints values under one without a
        // leading zero, so 0.5 shows as ".50".
        NewCoinText.GetComponent<Text>().text = (TotalCoin * AdManager.instance.multiPoint).ToString(".00");
        // Both buttons inside NewPanel are made interactable again every time the panel opens.
        NewPanel.transform.FindChild("WinPanelPositive").GetComponent<Button>().interactable = true;
        NewPanel.transform.FindChild("WinPanelNegative").GetComponent<Button>().interactable = true;
        DriftPointBgNewRecord.SetActive(isNewRecord);
        TopLine.SetActive(true);
        GamePauseText.SetActive(true);
        yield return new WaitForSeconds(waitTime);

        DriftPointBg.SetActive(true);
        // WritePoint is started rather than awaited, so the next row appears on schedule
        // regardless of it.
        StartCoroutine(WritePoint(DriftPointBg.transform.FindChild("DriftPoint").GetComponent<Text>(), DriftPoint));
        yield return new WaitForSeconds(waitTime);

        BonusPointBg.SetActive(true);
        StartCoroutine(WritePoint(BonusPointBg.transform.FindChild("BonusPoint").GetComponent<Text>(), BonusPoint));
        yield return new WaitForSeconds(waitTime);

        BonusEarnCoinBg.SetActive(true);
        StartCoroutine(WritePoint(BonusEarnCoinBg.transform.FindChild("BonusEarnCoin").GetComponent<Text>(),
            BonusEarnCoin));
        yield return new WaitForSeconds(waitTime);

        TotalCoinBg.SetActive(true);
        StartCoroutine(WritePoint(TotalCoinBg.transform.FindChild("TotalCoin").GetComponent<Text>(), TotalCoin));
        BottomLine.SetActive(true);
        Scripts.audioManager.PlaySFX("PickUpBriefcase");

        yield return new WaitForSeconds(waitTime);
		// Without an active ad, NewPanel stays hidden and the three navigation buttons appear.
		// With an ad, only NewPanel is shown.
		if(!Data.isAdActive)
		{
			NewPanel.SetActive(false);
			WinPanelNextLevelButton.SetActive(true);
			WinPanelRetryButton.SetActive(true);
			WinPanelMainButton.SetActive(true);
		} else {
			NewPanel.SetActive(true);

			WinPanelNextLevelButton.SetActive(false);
			WinPanelRetryButton.SetActive(false);
			WinPanelMainButton.SetActive(false);
		}
        yield return new WaitForSeconds(waitTime);
    }

    private IEnumerator WritePoint(Text val, float point)
    {
        // The text is written at once. The wait that follows delays nothing the caller sees.
        val.text = point.ToString(".00");
        yield return new WaitForSeconds(0.01f);
    }
}
