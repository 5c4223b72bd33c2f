using System;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Banner size chosen in EMSettings. AppLovin shows its standard banner.
    /// </summary>
    public enum BannerSizes
    {
        BANNER
    }

    /// <summary>
    /// Screen edge for the banner. EM_AppLovin turns each into the SDK's position value.
    /// </summary>
    public enum BannerPositions
    {
        TOP,
        BOTTOM
    }

    /// <summary>
    /// The brand a project is published under. RavenAds receives it on Initialize.
    /// </summary>
    public enum BrandNames
    {
        BRIRELIO
    }

    /// <summary>
    /// The IDs of every network for one store. EMSettings keeps one of these per store, hidden,
    /// and SetupAdNetworkIDs copies them into the per-network ID fields.
    /// </summary>
    [Serializable]
    public class AdIds
    {
        public string adColonyAppId;
        public string adColonyInterstitalZoneIDZoneId;
        public string applovinSDKKey;
        public string leadboltAPIKey;
        public string startappAccountId;
        public string startappApplicationId;
        public string unityAdsAppId;
        public string vungleAppId;
        public string vungleInterstitialPlacementID;
        public string vungleRewardedVideoPlacementID;
    }
}
