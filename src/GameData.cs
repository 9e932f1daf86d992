/*
 * The player's cash and bought item names, which UserData saves and restores.
 */
using System.Collections.Generic;

public static class GameData
{
    public static int cash;
    public static List<string> boughtShopItems = new List<string>();
}
