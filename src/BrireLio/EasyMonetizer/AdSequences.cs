using System;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// One row of the banner table in EMSettings. PrimaryNetwork is tried first and
    /// SecondaryNetwork is the fallback; with Alt set the two take turns being tried first.
    /// Index is the row's position, renumbered by EMSettings.InitializeGDK.
    /// </summary>
    [Serializable]
    public class BannerAdSequence
    {
        public enum AdvertType
        {
            NONE,
            APPLOVINBANNER
        }

        public int Index;
        public bool Alt;
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;
    }

    /// <summary>
    /// One row of the interstitial table, with the same fields as BannerAdSequence.
    /// </summary>
    [Serializable]
    public class InterstitialAdSequence
    {
        /// <summary>
        /// The member names are the keys EasyMonetizer switches on, spelling included, and the
        /// settings data stores them by name.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            ADCOLONYVIDEOINTERSTITIAL,
            APPLOVINVIDEOINTERSTITIAL,
            LEADBOLTSTATICNTERSTITIAL,
            UNITYADSVIDEOINTERSTITIAL,
            VUNGLEVIDEOINTERSTITIAL
        }

        public int Index;
        public bool Alt;
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;
    }

    /// <summary>
    /// One row of the rewarded video table, with the same fields as BannerAdSequence.
    /// </summary>
    [Serializable]
    public class RewardedAdSequence
    {
        public enum AdvertType
        {
            NONE,
            APPLOVINREWARDEDVIDEO,
            LEADBOLTREWARDEDVIDEO,
            UNTIYADSREWARDEDVIDEO,
            VUNGLEREWARDEDVIDEO
        }

        public int Index;
        public bool Alt;
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;
    }

    /// <summary>
    /// One row of the native ad table. No network serves native ads through EasyMonetizer yet, so
    /// NONE is the only type.
    /// </summary>
    [Serializable]
    public class NativeAdSequence
    {
        public enum AdvertType
        {
            NONE
        }

        public int Index;
        public bool Alt;
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;
    }
}
