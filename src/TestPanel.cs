/*
 * Reveals three child panels one after another each time the object is enabled. OnEnable hides
 * every child transform, then starts a coroutine that switches the three assigned panels on at 0,
 * 0.1 and 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestPanel : MonoBehaviour
{
    /// <summary>
    /// These must be assigned before the object is enabled, or SetActive in the sequence throws.
    /// </summary>
    public GameObject InAppBillingPanel, SocialMediaPanel, LeaderboardPanel;

    private void Awake()
    {
        InterfaceScript.Log("[TestPanel] TestPanel açıldı.");
    }

    private void OnEnable()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }

        StartCoroutine(TestPanelSequence());
    }

    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[TestPanel] OnButton ile tetiklenen düğme: " + aButtonName);
        // No case matches any name, so every call only logs.
        switch (aButtonName)
        {
            default:
                break;
        }
    }

    IEnumerator TestPanelSequence()
    {
        InterfaceScript.Log("TestPanelSequence() başlatıldı!");
        InAppBillingPanel.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        SocialMediaPanel.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        LeaderboardPanel.SetActive(true);
        InterfaceScript.Log("TestPanelSequence() tamamlandı!");
    }

    private void DisableAllPanels()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
