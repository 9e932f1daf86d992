/*
 * Stores the player's settings, cash and bought item names in PlayerPrefs and reads them back into
 * Data and GameData; Save also writes PlayerPrefs to disk. Keys that are missing load as sound and
 * music on, "Fantastic" quality, wheel-left controls, ads on and no cash.
 */
using System;
using UnityEngine;

public static class UserData
{
    public static void Save()
    {
        PlayerPrefs.SetInt("sfx", Data.sfx ? 1 : 0);
        PlayerPrefs.SetInt("music", Data.music ? 1 : 0);
        PlayerPrefs.SetString("quality", Data.quality);
        PlayerPrefs.SetString("controlType", Data.controlType);
        PlayerPrefs.SetInt("isAdActive", Data.isAdActive ? 1 : 0);
        PlayerPrefs.SetInt("cash", GameData.cash);
        // Load splits this string on commas, so item names must not contain one; for example,
        // ["A","B"] is saved as "A,B".
        PlayerPrefs.SetString("boughtShopItems", string.Join(",", GameData.boughtShopItems));
        PlayerPrefs.Save();
        InterfaceScript.Log("[UserData] Kayıt yapıldı.");
    }

    public static void Load()
    {
        Data.sfx = PlayerPrefs.GetInt("sfx", 1) == 1;
        Data.music = PlayerPrefs.GetInt("music", 1) == 1;
        Data.quality = PlayerPrefs.GetString("quality", "Fantastic");
        Data.controlType = PlayerPrefs.GetString("controlType", "WheelLeftPedalsRight");
        Data.isAdActive = PlayerPrefs.GetInt("isAdActive", 1) == 1;
        GameData.cash = PlayerPrefs.GetInt("cash", 0);
        // The list is cleared first, so loading twice does not duplicate names.
        GameData.boughtShopItems.Clear();
        GameData.boughtShopItems.AddRange(PlayerPrefs.GetString("boughtShopItems", "").Split(',', StringSplitOptions.RemoveEmptyEntries));
        InterfaceScript.Log("[UserData] Kayıt okundu.");
    }
}
