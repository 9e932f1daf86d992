using UnityEngine;

/// <summary>
/// Car choice: a button named after a car model makes it the current car when it is bought,
/// otherwise offers it for sale.
/// </summary>
public class CustomizationPanel : MonoBehaviour
{
    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[CustomizationPanel] OnButton ile tetiklenen düğme: " + aButtonName);

        foreach (GameObject model in FindObjectOfType<CarManager>().CarModels)
        {
            if (model.name != aButtonName)
            {
                continue;
            }

            if (StoreItemManager.IsBought(aButtonName))
            {
                CarManager.CurrentCarModel = model;
                InterfaceScript.Log("[CustomizationPanel] " + aButtonName + " seçildi.");
            }
            else
            {
                InterfaceScript.instance.BlurBgPanel.GetComponent<BlurBgPanel>().Offer("Cars", aButtonName);
            }
        }
    }
}
