/*
 * Forwards ad calls to the RavenAdsHandler singleton for icon, interstitial and native ads.
 * InitializeRavenAds reads a user signature from EMSettings; when it is non-empty, it adds a
 * RavenAdsHandler component to this GameObject and initializes the handler's Instance with the log
 * flag, signature, brand and icon position, and otherwise it only logs an error. The show methods
 * return whether the handler reported an ad, and a missing icon ad falls back to a fail-over icon.
 */
using BrireLio;
using UnityEngine;

    public class EM_RavenAds : MonoBehaviour {

        bool ShowLogs;
        string UserSignature;
        BrireLio.EasyMonetizer.BrandNames Brand;
        IconPosition Position;
        bool adAvailability;

        public void InitializeRavenAds() {
            // Without a signature no handler is added, so later calls have no initialized handler.
            if (BrireLio.EasyMonetizer.EMSettings.GetUserSignature() != string.Empty){
                gameObject.AddComponent<RavenAdsHandler>();
                UserSignature = BrireLio.EasyMonetizer.EMSettings.GetUserSignature();
                ShowLogs = BrireLio.EasyMonetizer.EMSettings.IsShowLogsEnabled();
                Position = BrireLio.EasyMonetizer.EMSettings.GetRavenIconPosition();
                Brand = BrireLio.EasyMonetizer.EMSettings.GetProjectBrand();
                RavenAdsHandler.Instance.Initialize(ShowLogs, UserSignature, Brand, Position);
            } 
            else
            {
                Debug.LogError("EasyMonetizer: Failed to Initialize RaveAds. No signature provided in EMSettings.");
            }
        }


        //Icon Ad

        public bool ShowRavenIcon()
        {
            // These calls go through RavenAdsHandler.Instance, which InitializeRavenAds
            // initializes only when a signature is set.
            if (RavenAdsHandler.Instance.IsIconAdAvailable()) {
                RavenAdsHandler.Instance.ShowIconAd();
                return true;
            }
            // The fail-over icon is shown but false is still returned, so false means no real icon
            // ad rather than nothing on screen.
            RavenAdsHandler.Instance.ShowFailOverIcon();
            return false;
        }

        public void DestroyIcon() {
            RavenAdsHandler.Instance.DestroyIcon();
        }

        //Interstitial
        public bool ShowRavenInterstitial()
        {
            if (RavenAdsHandler.Instance.IsInterstitialAdAvailable()) {
                RavenAdsHandler.Instance.ShowInterstitialAd();
                return true;
            }
            return false;
        }

        public bool ShowRavenNativeAd() {
            // Availability here is whatever ShowNativeAd itself returns.
            if (RavenAdsHandler.Instance.ShowNativeAd()) {
                return true;
            }
            return false;
        }

        public void HideRavenNativeAd() {
            RavenAdsHandler.Instance.HideNativeAd();
        }

    }
