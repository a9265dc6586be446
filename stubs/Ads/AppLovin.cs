// Stand-in for the AppLovin interstitial plugin (AppLovin): prints the call.
using UnityEngine;

public static class AppLovin
{
    public static void ShowInterstitial()
    {
        EngineHost.Output("AppLovin.ShowInterstitial()");
    }
}
