// Stand-in for the Vungle Unity SDK (global class Vungle). init answers with onInitializeEvent on
// a later frame; loadAd makes one of init's placements available on a later frame; playAd prints
// "Vungle <kind> shown" (a placement ID containing "reward" is the rewarded kind, as set up on
// Vungle's dashboard) and on the next frame raises onAdFinishedEvent with a completed view.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
    public bool WasCallToActionClicked;
    public bool IsCompletedView;
}

public static class Vungle
{
    public static event Action onInitializeEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    static bool initialized;
    static readonly List<string> placements = new List<string>();
    static readonly HashSet<string> available = new HashSet<string>();

    static Vungle()
    {
        PlayerLoop.Resetting += () =>
        {
            initialized = false;
            placements.Clear();
            available.Clear();
            onInitializeEvent = null;
            onAdFinishedEvent = null;
        };
    }

    public static void init(string appId, string[] placementIds)
    {
        placements.AddRange(placementIds);
        PlayerLoop.NextFrame(() =>
        {
            initialized = true;
            onInitializeEvent?.Invoke();
        });
    }

    public static void loadAd(string placementId)
    {
        if (initialized && placements.Contains(placementId))
            PlayerLoop.NextFrame(() => available.Add(placementId));
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return available.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        if (!available.Remove(placementId))
            return;
        bool rewarded = placementId.IndexOf("reward", StringComparison.OrdinalIgnoreCase) >= 0;
        Debug.Log("Vungle " + (rewarded ? "rewarded" : "interstitial") + " shown");
        PlayerLoop.NextFrame(() => onAdFinishedEvent?.Invoke(placementId,
            new AdFinishedEventArgs { IsCompletedView = true }));
    }
}
