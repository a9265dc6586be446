// Stand-in for the SponsorPay offer wall plugin (SponsorPayPluginMonoBehaviour, SponsorPay.SponsorPayPlugin): prints the call.
using SponsorPay;
using UnityEngine;

namespace SponsorPay
{
    public class SponsorPayPlugin
    {
        public void LaunchOfferWall(string currencyName)
        {
            EngineHost.Output("SponsorPayPlugin.LaunchOfferWall(" + currencyName + ")");
        }
    }
}

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
    public static readonly SponsorPayPlugin PluginInstance = new SponsorPayPlugin();
}
