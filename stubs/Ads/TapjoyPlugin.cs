// Stand-in for the Tapjoy offer wall plugin (TapjoyPlugin): prints the call.
using UnityEngine;

public static class TapjoyPlugin
{
    public static void ShowOffers()
    {
        EngineHost.Output("TapjoyPlugin.ShowOffers()");
    }
}
