// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). Initialize makes the default
// placement ("video") and "rewardedVideo" ready on a later frame; Show prints
// "UnityAds <kind> shown" (a placement named like "reward" is the rewarded kind), and on the next
// frame reports ShowResult.Finished to the options' callback (views always complete) and has the
// placement ready again, as the SDK reloads by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        const string DefaultPlacement = "video";
        static readonly HashSet<string> ready = new HashSet<string>();

        static Advertisement()
        {
            PlayerLoop.Resetting += () =>
            {
                isInitialized = false;
                ready.Clear();
            };
        }

        /// <summary>The game targets Android, where Unity Ads runs.</summary>
        public static bool isSupported { get { return true; } }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            PlayerLoop.NextFrame(() =>
            {
                ready.Add(DefaultPlacement);
                ready.Add("rewardedVideo");
            });
        }

        public static bool IsReady()
        {
            return IsReady(DefaultPlacement);
        }

        public static bool IsReady(string placementId)
        {
            return ready.Contains(placementId);
        }

        public static void Show()
        {
            Show(DefaultPlacement, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!ready.Remove(placementId))
            {
                options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            bool rewarded = placementId.IndexOf("reward", StringComparison.OrdinalIgnoreCase) >= 0;
            Debug.Log("UnityAds " + (rewarded ? "rewarded" : "interstitial") + " shown");
            PlayerLoop.NextFrame(() =>
            {
                options?.resultCallback?.Invoke(ShowResult.Finished);
                ready.Add(placementId);
            });
        }
    }
}
