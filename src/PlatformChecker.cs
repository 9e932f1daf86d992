/*
 * Maps the running Unity platform to a store: Android gives GooglePlay, iPhone gives AppStore, and
 * every other platform, the editor included, gives Standalone.
 */
using UnityEngine;

public static class PlatformChecker
{
    public enum Platforms
    {
        GooglePlay, AppStore, Standalone
    }

    public static Platforms CurrentPlatform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return Platforms.GooglePlay;
                case RuntimePlatform.IPhonePlayer: return Platforms.AppStore;
                default: return Platforms.Standalone;
            }
        }
    }
}
