// Stand-in for the AppLovin Unity SDK (global class AppLovin). Like the SDK, it reports to the
// game as event strings sent to the listener object's onAppLovinEventReceived. ShowAd without a
// loaded banner asks for one, loaded on a later frame ("LOADEDBANNER "); preloads are ready on a
// later frame; shown ads print "AppLovin <kind> shown" and close on the next frame ("HIDDENINTER",
// or "REWARDAPPROVEDINFO" then "HIDDENREWARDED": rewarded views always complete).
using UnityEngine;

public static class AppLovin
{
    static bool initialized;
    static string listenerName;
    static bool bannerLoaded;
    static bool bannerShown;
    static bool interstitialReady;
    static bool rewardedReady;

    static AppLovin()
    {
        PlayerLoop.Resetting += () =>
        {
            initialized = false;
            listenerName = null;
            bannerLoaded = bannerShown = interstitialReady = rewardedReady = false;
        };
    }

    public static void SetTestAdsEnabled(string enabled) { }

    public static void SetSdkKey(string sdkKey) { }

    public static void InitializeSdk()
    {
        initialized = true;
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listenerName = gameObjectName;
    }

    public static void PreloadInterstitial()
    {
        if (initialized)
            PlayerLoop.NextFrame(() => interstitialReady = true);
    }

    public static void LoadRewardedInterstitial()
    {
        if (initialized)
            PlayerLoop.NextFrame(() => rewardedReady = true);
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitialReady;
    }

    public static bool IsIncentInterstitialReady()
    {
        return rewardedReady;
    }

    /// <summary>Shows the loaded banner, else loads one; x and y are the SDK's position codes.</summary>
    public static void ShowAd(float x, float y)
    {
        if (bannerLoaded)
        {
            bannerShown = true;
            Debug.Log("AppLovin banner shown");
        }
        else if (initialized)
        {
            PlayerLoop.NextFrame(() =>
            {
                bannerLoaded = true;
                Send("LOADEDBANNER ");
            });
        }
    }

    public static void HideAd()
    {
        if (bannerShown)
        {
            bannerShown = false;
            Debug.Log("AppLovin banner hidden");
        }
    }

    public static void ShowInterstitial()
    {
        if (!interstitialReady)
            return;
        interstitialReady = false;
        Debug.Log("AppLovin interstitial shown");
        PlayerLoop.NextFrame(() => Send("HIDDENINTER"));
    }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedReady)
            return;
        rewardedReady = false;
        Debug.Log("AppLovin rewarded shown");
        PlayerLoop.NextFrame(() =>
        {
            Send("REWARDAPPROVEDINFO");
            Send("HIDDENREWARDED");
        });
    }

    static void Send(string ev)
    {
        GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
        if (listener != null)
            listener.SendMessage("onAppLovinEventReceived", ev);
    }
}
