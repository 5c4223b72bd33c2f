/*
 * Holds the identifier strings for several ad networks, one serializable class per network, so
 * they can be stored and shown in the inspector. Each constructor copies its arguments straight
 * into public fields, and the Odin attributes display those fields at a shared label width without
 * allowing edits there.
 */
using System;
using Sirenix.OdinInspector;

namespace BrireLio.EasyMonetizer
{
    // https://support.adcolony.com/hc/en-us/articles/360040445912-Unity-In-App-Ads-API-Getting-Started
    [Serializable]
    public class AdColonyIDs
    {
        /// <summary>
        /// Every field uses the same 165 label width so labels line up across all five classes.
        /// </summary>
        [LabelWidth(165), ReadOnly]
        public string AppID;
        [LabelWidth(165), ReadOnly]
        public string InterstitalZoneID;

        /// <summary>
        /// Arguments are stored as given, so null or empty strings are kept without any check.
        /// </summary>
        public AdColonyIDs(string appid, string interstitialid)
        {
            AppID = appid;
            InterstitalZoneID = interstitialid;
        }
    }

    // https://support.applovin.com/hc/en-us/articles/202238006-Unity-Plugin-Integration
    [Serializable]
    public class AppLovinIDs
    {
        [LabelWidth(165), ReadOnly]
        public string SDKKey;

        public AppLovinIDs(string sdkKey)
        {
            SDKKey = sdkKey;
        }
    }

    [Serializable]
    public class LeadboltIDs
    {
        [LabelWidth(165), ReadOnly]
        public string APIKey;

        public LeadboltIDs(string apiKey)
        {
            APIKey = apiKey;
        }
    }

    [Serializable]
    public class UnityAdsIDs
    {
        [LabelWidth(165), ReadOnly]
        public string AppID;

        public UnityAdsIDs(string appID)
        {
            AppID = appID;
        }
    }

    [Serializable]
    public class VungleIDs
    {
        [LabelWidth(165), ReadOnly]
        public string AppID;

        [LabelWidth(165), ReadOnly]
        public string InterstitialPlacementID;

        [LabelWidth(165), ReadOnly]
        public string RewardedVideoPlacementID;

        /// <summary>
        /// All three parameters are strings, so passing the placement IDs in the wrong order still
        /// compiles but stores each in the other's field.
        /// </summary>
        public VungleIDs(string appID, string interstitialPlacementID, string rewardedVideoPlacementID)
        {
            AppID = appID;
            InterstitialPlacementID = interstitialPlacementID;
            RewardedVideoPlacementID = rewardedVideoPlacementID;
        }
    }

}
