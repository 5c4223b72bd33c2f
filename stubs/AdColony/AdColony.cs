// Stand-in for the AdColony Unity SDK (namespace AdColony): Configure answers on a later frame
// with the configured zones, an interstitial request loads on a later frame, ShowAd prints
// "AdColony interstitial shown" and raises OnOpened. No network, no randomness.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }

    public enum AdsIAPEngagementType { }

    public class AppOptions
    {
        public AdOrientationType AdOrientation;
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class Zone { }

    public class InterstitialAd
    {
        public string ZoneId;
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;

        /// <summary>Zones known after the configuration answered; requests for others get nothing.</summary>
        static readonly List<string> zones = new List<string>();

        static Ads()
        {
            PlayerLoop.Resetting += () =>
            {
                zones.Clear();
                OnConfigurationCompleted = null;
                OnRequestInterstitial = null;
                OnOpened = null;
                OnExpiring = null;
                OnIAPOpportunity = null;
                OnCustomMessageReceived = null;
            };
        }

        /// <summary>
        /// appId and options are ignored here; each listed id becomes a known zone, and one empty
        /// Zone is passed on per id, duplicates included.
        /// </summary>
        public static void Configure(string appId, AppOptions options, string[] zoneIds)
        {
            PlayerLoop.NextFrame(() =>
            {
                List<Zone> configured = new List<Zone>();
                foreach (string id in zoneIds)
                {
                    if (!zones.Contains(id))
                        zones.Add(id);
                    configured.Add(new Zone());
                }
                OnConfigurationCompleted?.Invoke(configured);
            });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions options)
        {
            PlayerLoop.NextFrame(() =>
            {
                // A zone that was never configured gets no event at all here, whereas the SDK
                // reports a failed request.
                if (zones.Contains(zoneId))
                    OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
            });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Debug.Log("AdColony interstitial shown");
            OnOpened?.Invoke(ad);
        }
    }
}
