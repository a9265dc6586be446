// Stand-in for the Chartboost interstitial plugin (Chartboost.CBBinding): prints the call.
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void showInterstitial(string location)
        {
            EngineHost.Output("CBBinding.showInterstitial(" + location + ")");
        }
    }
}
