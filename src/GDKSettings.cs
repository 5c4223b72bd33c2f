using UnityEngine;

/// <summary>
/// Settings asset of the game kit: fades, levels, locks, links and the ads of each scene. At
/// runtime every static getter reads through Instance, so callers never need a reference to the
/// asset.
/// </summary>
public class GDKSettings : ScriptableObject
{
    #region Properties

    /// <summary>
    /// Ad settings of one scene: the interstitial sequence (an index into EMSettings'
    /// InterstitialAdSequences) and whether the scene shows ads at all.
    /// </summary>
    [System.Serializable]
    public class SceneAdSettings
    {
        public Scenes Scene;
        public int SequenceID;
        public bool ShowAds;
    }

    [SerializeField] float FadeDuration = 0.5f;
    [SerializeField] int PlayableLevels = 1;
    [SerializeField] bool LockLevels;
    [SerializeField] bool LockPlayers;
    [SerializeField] string FacebookURL = string.Empty;
    [SerializeField] string MoreFunURL = string.Empty;
    [SerializeField] SceneAdSettings[] SceneSettings = new SceneAdSettings[0];

    /// <summary>
    /// Set by the splash screen on every start from the ad-status server's answer; runtime state,
    /// never saved. Until then ads are on and cross-promo is off, as the splash screen's defaults.
    /// </summary>
    static bool AdvertisementsEnabled = true;
    static bool CrossPromoEnabled;

    #endregion

    #region Instance

    private static GDKSettings instance;

    /// <summary>
    /// Loaded on first use and cached. Unity's overloaded == treats a destroyed object as null,
    /// so a destroyed cache triggers a reload. With no asset, a fresh object gives the defaults.
    /// </summary>
    private static GDKSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load("BrireLio/GameDevKit/GDKSettings") as GDKSettings;
                if (instance == null)
                {
                    instance = CreateInstance<GDKSettings>();
                }
            }
            return instance;
        }
    }

    #endregion

    #region Getters

    public static float GetFadeDuration()
    {
        return Instance.FadeDuration;
    }

    public static int GetPlayableLevels()
    {
        return Instance.PlayableLevels;
    }

    public static bool GetLevelLockStatus()
    {
        return Instance.LockLevels;
    }

    public static bool GetPlayerLockStatus()
    {
        return Instance.LockPlayers;
    }

    public static string GetFacebookURL()
    {
        return Instance.FacebookURL;
    }

    public static string GetMoreFunURL()
    {
        return Instance.MoreFunURL;
    }

    /// <summary>
    /// A scene without an entry uses sequence 0 and shows no ads.
    /// </summary>
    public static int GetCurrentSceneSequenceID(Scenes scene)
    {
        SceneAdSettings settings = FindScene(scene);
        return settings != null ? settings.SequenceID : 0;
    }

    public static bool GetCurrentSceneAdStatus(Scenes scene)
    {
        SceneAdSettings settings = FindScene(scene);
        return settings != null && settings.ShowAds;
    }

    static SceneAdSettings FindScene(Scenes scene)
    {
        foreach (SceneAdSettings settings in Instance.SceneSettings)
        {
            if (settings.Scene == scene)
            {
                return settings;
            }
        }
        return null;
    }

    /// <summary>
    /// The signature lives in EasyMonetizer's settings only.
    /// </summary>
    public static string GetUserSignature()
    {
        return BrireLio.EasyMonetizer.EMSettings.GetUserSignature();
    }

    /// <summary>
    /// Name of the platform the game runs on, e.g. "Android".
    /// </summary>
    public static string GetCurrentPlatform()
    {
        return Application.platform.ToString();
    }

    public static void SetAdvertisementsEnabled(bool enabled)
    {
        AdvertisementsEnabled = enabled;
    }

    public static bool IsAdvertisementsEnabled()
    {
        return AdvertisementsEnabled;
    }

    public static void SetCrossPromoEnabled(bool enabled)
    {
        CrossPromoEnabled = enabled;
    }

    public static bool IsCrossPromoEnabled()
    {
        return CrossPromoEnabled;
    }

    #endregion
}
