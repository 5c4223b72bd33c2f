/*
 * Runs the splash scene. It plays the splash sound and asks a remote server whether ads and
 * cross-promotion should be on. Once the request has ended and a further WaitTime seconds have
 * passed, it fades into NextScene. The scene change happens whether the request fails, reports an
 * unknown bundle, or returns a readable status.
 */
using System;
using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

public class GDK_SplashScreen : MonoBehaviour
{
    /// <summary>
    /// Shape of the server's JSON reply; each field is an int in which any non-zero value means
    /// enabled.
    /// </summary>
    [System.Serializable]
    public class AdStatus
    {
        public int showAds;
        public int showCrossPromoAds;
    }

    [VerticalGroup("SplashScreen", PaddingTop = 5, PaddingBottom = 5)]
    [BoxGroup("SplashScreen/Scene Settings")]
    [SerializeField]
    private Scenes NextScene;

    /// <summary>
    /// Seconds to hold the splash after the server request returns, limited in the inspector to
    /// 1–10.
    /// </summary>
    [Range(1.0f, 10.0f)]
    [BoxGroup("SplashScreen/Scene Settings")]
    [SerializeField]
    private float WaitTime;

    private float FadeDuration = 0.5f;

    private void Start()
    {
        GameManager.Instance.InitializeGame();
        FadeDuration = GDKSettings.GetFadeDuration();

        if (GameManager.Instance.IsSFXControllerAvailable())
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.GameSplash);

        StartCoroutine(FetchServerStatus());
    }

    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(WaitTime);
        LoadNextScene();
    }

    private void LoadNextScene()
    {
        GameManager.Instance.SessionStartScene = Scenes.SplashScreen;
        Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
    }

    private IEnumerator FetchServerStatus()
    {
        // Defaults are set before the request, so a failed, unknown-bundle or unreadable reply
        // leaves ads on and cross-promotion off.
        GDKSettings.SetAdvertisementsEnabled(true);
        GDKSettings.SetCrossPromoEnabled(false);

        WWWForm ads = new WWWForm();
        ads.AddField("signature", GDKSettings.GetUserSignature());
        ads.AddField("bundleId", Application.identifier);
        ads.AddField("version", Application.version);
        ads.AddField("platform", GDKSettings.GetCurrentPlatform());

        WWW www = new WWW(GetServerURL(), ads);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("**** Fetch Failed. Check internet Connection **** ERROR:" + www.error);
        }
        else if (www.text.Contains("Invalid"))
        {
            Debug.LogError("No record found for specified bundle ID:" + www.text);
        }
        else
        {
            try
            {
                AdStatus status = JsonUtility.FromJson<AdStatus>(www.text);
                // Convert.ToBoolean treats any non-zero int as true, so 1 or 2 enables a feature
                // and 0 disables it. A field missing from the JSON stays 0 and so turns that
                // feature off.
                GDKSettings.SetAdvertisementsEnabled(Convert.ToBoolean(status.showAds));
                GDKSettings.SetCrossPromoEnabled(Convert.ToBoolean(status.showCrossPromoAds));
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Unreadable ad status reply:" + www.text + " ERROR:" + e.Message);
            }
        }

        // Started after every outcome, so the WaitTime delay only begins once the request has
        // finished.
        StartCoroutine(StartGame());
    }

    private string GetServerURL()
    {
        return "http://promoter.example/products/easypromoter/files/gameAdVarStatus.php";
    }
}
