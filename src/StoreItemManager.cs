/// <summary>
/// Prices come from the data file: Data.Shared[category].d[name].d["Price"].
/// </summary>
public static class StoreItemManager
{
    /// <summary>
    /// A missing category, name or Price entry throws KeyNotFoundException, and the float is
    /// truncated, so 9.9 becomes 9.
    /// </summary>
    static int Price(string category, string name)
    {
        return (int)Data.Shared[category].d[name].d["Price"].f;
    }

    public static bool IsBought(string name)
    {
        // Only the name is matched, so items with the same name in different categories share one
        // bought state.
        return GameData.boughtShopItems.Contains(name);
    }

    public static bool CanAfford(string category, string name)
    {
        return GameData.cash >= Price(category, name);
    }

    public static void Buy(string category, string name)
    {
        GameData.cash -= Price(category, name);
        GameData.boughtShopItems.Add(name);
        UserData.Save();
        InterfaceScript.Log("[StoreItemManager] " + name + " satın alındı.");
    }

    public static string PriceAsString(string category, string name)
    {
        return "$" + Price(category, name);
    }
}
