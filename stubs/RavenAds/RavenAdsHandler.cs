// Stand-in for RavenAds, the maker's in-house cross-promotion SDK (BrireLio.RavenAdsHandler).
// After Initialize its icon, interstitial and native ads are always available. Showing one prints
// "RavenAds <kind> shown"; shown icons and interstitials are reported to the game through the
// RavenIconShownEvent / RavenInterstitialShownEvent(name, platform) methods of a component on the
// handler's own GameObject (EasyMonetizer's), found by reflection since the game is not
// referenced from here.
using System;
using System.Reflection;
using UnityEngine;

namespace BrireLio
{
    public class RavenAdsHandler : MonoBehaviour
    {
        public static RavenAdsHandler Instance { get; private set; }

        bool initialized;
        /// <summary>The promoted ads carry the project's brand as their name.</summary>
        string adName;
        bool iconShown;
        bool nativeShown;

        static RavenAdsHandler()
        {
            PlayerLoop.Resetting += () => Instance = null;
        }

        void Awake()
        {
            Instance = this;
        }

        /// <summary>brand and position are the game's BrandNames and IconPosition values.</summary>
        public void Initialize(bool showLogs, string signature, Enum brand, Enum position)
        {
            adName = brand.ToString();
            initialized = !string.IsNullOrEmpty(signature);
            if (showLogs)
                Debug.Log("RavenAds initialized: " + adName + ", icon at " + position);
        }

        public bool IsIconAdAvailable()
        {
            return initialized;
        }

        public void ShowIconAd()
        {
            if (!initialized)
                return;
            iconShown = true;
            Debug.Log("RavenAds icon shown");
            Report("RavenIconShownEvent");
        }

        /// <summary>The icon shown when no icon ad is available: a link to the maker's page.</summary>
        public void ShowFailOverIcon()
        {
            iconShown = true;
            Debug.Log("RavenAds failover icon shown");
        }

        public void DestroyIcon()
        {
            if (iconShown)
                Debug.Log("RavenAds icon hidden");
            iconShown = false;
        }

        public bool IsInterstitialAdAvailable()
        {
            return initialized;
        }

        public void ShowInterstitialAd()
        {
            if (!initialized)
                return;
            Debug.Log("RavenAds interstitial shown");
            Report("RavenInterstitialShownEvent");
        }

        public bool ShowNativeAd()
        {
            if (!initialized)
                return false;
            nativeShown = true;
            Debug.Log("RavenAds native shown");
            return true;
        }

        public void HideNativeAd()
        {
            if (nativeShown)
                Debug.Log("RavenAds native hidden");
            nativeShown = false;
        }

        void Report(string method)
        {
            foreach (MonoBehaviour component in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = component.GetType().GetMethod(method, new[] { typeof(string), typeof(string) });
                if (m != null)
                    m.Invoke(component, new object[] { adName, Application.platform.ToString() });
            }
        }
    }
}
