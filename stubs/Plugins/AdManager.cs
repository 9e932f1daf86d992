// Stand-in for the game's ad plug-in: no ad is ever shown, each request is logged.
using UnityEngine;

public class AdManager
{
    public static AdManager instance = new AdManager();
    public int multiPoint = 1;

    public void Initialize(string placement)
    {
        Debug.Log("[AdManager] no ad: " + placement);
    }
}
