// Stand-in for Leadbolt's AppTracker Unity SDK for Android (AppTrackerUnitySDK.AppTrackerAndroid).
// After startSession, loadModuleToCache caches a placement on a later frame; loadModule shows a
// cached one once, printing "Leadbolt <kind> shown" (a placement named like "reward" is the
// rewarded kind), and raises onModuleClosedEvent on the next frame, with the reward flag set for
// the rewarded kind (views always complete).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppTrackerUnitySDK
{
    public static class AppTrackerAndroid
    {
        public static event Action<string, bool> onModuleClosedEvent;

        static bool sessionStarted;
        static readonly HashSet<string> cached = new HashSet<string>();

        static AppTrackerAndroid()
        {
            PlayerLoop.Resetting += () =>
            {
                sessionStarted = false;
                cached.Clear();
                onModuleClosedEvent = null;
            };
        }

        public static void startSession(string apiKey, bool flag)
        {
            sessionStarted = true;
        }

        public static void loadModuleToCache(string placement)
        {
            if (sessionStarted)
                PlayerLoop.NextFrame(() => cached.Add(placement));
        }

        public static bool isAdReady(string placement)
        {
            return cached.Contains(placement);
        }

        public static void loadModule(string placement)
        {
            if (!cached.Remove(placement))
                return;
            bool rewarded = placement.IndexOf("reward", StringComparison.OrdinalIgnoreCase) >= 0;
            Debug.Log("Leadbolt " + (rewarded ? "rewarded" : "interstitial") + " shown");
            PlayerLoop.NextFrame(() => onModuleClosedEvent?.Invoke(placement, rewarded));
        }
    }
}
