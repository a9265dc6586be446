namespace Lantevan.BannerAd
{
    /// <summary>
    /// Shares of the ad networks: the big ad goes to Chartboost or AppLovin by these parts, the
    /// rest to the game's own ads; sponsorPer is the offer wall's part.
    /// </summary>
    public static class FTAdGlobalSetting
    {
        public static float sponsorPer = 0.5f;
        public static float chartboostPer = 0.2f;
        public static float applovinPer = 0.3f;
    }
}
