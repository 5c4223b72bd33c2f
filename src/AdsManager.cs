using BrireLio.EasyMonetizer;
using UnityEngine;

/// <summary>
/// Static wrapper around the EasyMonetizer singleton that checks the ads setting before showing
/// anything.
/// </summary>
public class AdsManager
{
    /// <summary>
    /// Call Interstitial advertisement
    /// </summary>
    /// <param name="sequenceID">procedural index of your level in game. It is used to pattern the display of ad over user interaction history</param>
    public static void ShowAdvertisement(int sequenceID,string SceneName)
    {
        if (EasyMonetizer.Instance != null)
        {
            // Interstitials and banners are skipped after ads are removed; icons and hide calls
            // are not affected by this setting.
            if (!SaveData.Instance.RemoveAds)
            {
                Debug.Log("Show Advertisement Called ----------> Sequence ID : " + sequenceID + " | Scene : " + SceneName);
                EasyMonetizer.Instance.ShowInterstitialAd(sequenceID);
            }
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Display rating icon (similar as show banner)
    /// </summary>
    public static void ShowIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            // The icon ad depends on the cross-promotion setting rather than RemoveAds, so it can
            // still appear for players who removed ads.
            if (GDKSettings.IsCrossPromoEnabled())
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowRavenIconAd();
            }
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Destroy the icon instance (similar as destroy banner)
    /// </summary>
    public static void DestroyIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Icon Called ---------->");
            EasyMonetizer.Instance.HideRavenIconAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Show Banner Advertisement (if Banner Id is specified in easy ads)
    /// </summary>
    public static void ShowBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (!SaveData.Instance.RemoveAds)
            {
                Debug.Log("Show Banner Called ---------->");
                EasyMonetizer.Instance.ShowBannerAd(0);
            }
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Hide Banner Advertisement (if Banner Id is specified in easy ads)
    /// </summary>
    public static void HideBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Hide Banner Called ---------->");
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// Destroy Banner Advertisement (if Banner Id is specified in easy ads)
    /// </summary>
    public static void DestroyBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            Debug.Log("Destroy Banner Called ---------->");
            // This does the same as HideBanner; the banner is hidden, not destroyed.
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    /// <summary>
    /// for instance if you made an in-app purchase for removeAds, you can call this method
    /// </summary>
    public static void RemoveAdvertisements()
    {
        if (EasyMonetizer.Instance != null)
        {
            // This only hides the current banner; it does not set RemoveAds, so later calls to
            // show ads still work unless PermenantRemoveAds is used.
            EasyMonetizer.Instance.HideBannerAd();
        }
        else
        {
            Debug.LogWarning("EasyAds Instance Not Found !");
        }
    }

    //For scene base interstitials
    // Specify *EasyAds* settings on MainMenu scene ! 
    public static void SceneLoadEvent(string CurrentScene)
    {
        // Unlike the methods above, these event forwards do not check for a null instance and will
        // throw if EasyMonetizer is not in the scene.
        EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene);
    }

    //For level base interstitials
    // Specify *EasyAds* settings on first level ! 
    public static void GameplayLoadEvent(string CurrentScene, int LevelNo)
    {
        EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene, LevelNo);
    }

    /// <summary>
    /// Call after successful level completion to get an interstitial Advertisement on next level
    /// </summary>
    /// <param name="levelIndex"></param>
    public static void LevelCompletedEvent(int levelIndex)
    {
        EasyMonetizer.Instance.LevelCompletedEvent(levelIndex);
    }

    /// <summary>
    /// Call on level failed
    /// </summary>
    /// <param name="levelIndex"></param>
    public static void LevelFailedEvent(int levelIndex)
    {
        EasyMonetizer.Instance.LevelFailedEvent(levelIndex);
    }

    /// <summary>
    /// virtual store currency event call
    /// </summary>
    /// <param name="currency"></param>
    /// <param name="amount"></param>
    /// <param name="itemType"></param>
    /// <param name="itemID"></param>
    public static void VirtualCurrencySourceEvent(string currency, float amount, string itemType, string itemID)
    {
    }
    /// <summary>
    /// virtual store currency event call
    /// </summary>
    /// <param name="currency"></param>
    /// <param name="amount"></param>
    /// <param name="itemType"></param>
    /// <param name="itemID"></param>
    public static void VirtualCurrencySinkEvent(string currency, float amount, string itemType, string itemID)
    {
    }

    /// <summary>
    /// Call this function after gdk_IAPpurchase controller was purchased from store
    /// </summary>
    public static void PermenantRemoveAds()
    {
        // The flag is saved right away, so the ad-free state survives a restart.
        DestroyBanner();
        SaveData.Instance.RemoveAds = true;
        GDK_SaveLoad.SaveProgress();
    }
}
