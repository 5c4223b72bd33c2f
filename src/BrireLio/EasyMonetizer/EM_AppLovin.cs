/*
 * Puts the AppLovin SDK behind the check and show methods the other network components also offer,
 * for banner, interstitial and rewarded ads. InitializeNetwork must run first: it stores the IDs,
 * sets test mode and the SDK key, starts the SDK, registers this GameObject by name as the event
 * listener, preloads an interstitial and a rewarded ad, and requests a banner. SDK events arrive
 * as strings in onAppLovinEventReceived, which alone sets IsBannerLoaded and reloads ads after
 * they close. Interstitial and rewarded readiness are asked of the SDK directly, and a miss starts
 * a new load.
 */
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    public class EM_AppLovin : MonoBehaviour {

        AppLovinIDs AdIDs;

        float bannerPosition;

        /// <summary>
        /// Set true by the banner-loaded event and false by the load-failed event; ShowBannerAd
        /// shows nothing while it is false.
        /// </summary>
        bool IsBannerLoaded = false;

        public void InitializeNetwork(AppLovinIDs IDs) {
            EasyMonetizer.ShowMessage("Setting up AppLovin !");
            AdIDs = IDs;
            // The bool is passed in its string form, "True" or "False".
            AppLovin.SetTestAdsEnabled(EMSettings.IsTestModeEnabled().ToString());
            AppLovin.SetSdkKey(AdIDs.SDKKey);
            AppLovin.InitializeSdk();
            // The SDK's events reach onAppLovinEventReceived through this object's name.
            AppLovin.SetUnityAdListener(this.gameObject.name);
            AppLovin.PreloadInterstitial();
            AppLovin.LoadRewardedInterstitial();
            // Without a loaded banner ShowAd asks the SDK for one.
            AppLovin.ShowAd(-10000, GetBannerPosition());
        }

        public bool CheckBannerAdAvailability() {
            if (!IsBannerLoaded) {
                // While no banner is loaded this call returns false and asks the SDK for one; the
                // banner-loaded event sets the flag and hides the banner until ShowBannerAd.
                AppLovin.ShowAd(-10000, GetBannerPosition());
                return false;
            }
            else {
                return true;
            }
        }

        public bool CheckInterstitialAdAvailability() {
            return AppLovin.HasPreloadedInterstitial();
        }

        public bool CheckRewardedVideoAdAvailability() {
            return AppLovin.IsIncentInterstitialReady();
        }

        /// <summary>
        /// Unlike CheckBannerAdAvailability, a miss here returns false without asking the SDK for a
        /// banner.
        /// </summary>
        public bool ShowBannerAd() {
            if (IsBannerLoaded)
            {
                AppLovin.ShowAd(-10000, GetBannerPosition());
                EasyMonetizer.ShowMessage("AppLovin Banner Shown.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// IsBannerLoaded stays true, so a hidden banner can be shown again by ShowBannerAd.
        /// </summary>
        public void HideBannerAd() {
            AppLovin.HideAd();
            EasyMonetizer.ShowMessage("AppLovin Banner Hidden.");
        }

        /// <summary>
        /// On a miss this starts a preload; after a shown interstitial hides, the HIDDENINTER event
        /// preloads the next one.
        /// </summary>
        public bool ShowInterstitialAd() {
            bool state;
            if (AppLovin.HasPreloadedInterstitial()) {
                AppLovin.ShowInterstitial();
                EasyMonetizer.ShowMessage("Displaying AppLovin Interstitial.");
                state = true;
            }
            else {
                AppLovin.PreloadInterstitial();
                state = false;
            }
            return state;
        }

        public bool ShowRewardedVideoAd() {
            bool state;
            if (AppLovin.IsIncentInterstitialReady()) {
                AppLovin.ShowRewardedInterstitial();
                EasyMonetizer.ShowMessage("Displaying AppLovin Rewarded Video.");
                state = true;
            }
            else {
                AppLovin.LoadRewardedInterstitial();
                state = false;
            }
            return state;
        }


        /// <summary>
        /// Maps the banner setting to the SDK's position value: TOP gives -40000, BOTTOM gives
        /// -50000, and any other setting leaves 0.
        /// </summary>
        float GetBannerPosition() {
            float position = 0;
            switch (EMSettings.FetchBannerPosition())
            {
                case BannerPositions.TOP:
                    position = -40000;
                    break;
                case BannerPositions.BOTTOM:
                    position = -50000;
                    break;
            }
            return position;
        }



        /// <summary>
        /// The event string is matched by substring in the order written, so only the first branch
        /// that matches runs.
        /// </summary>
        void onAppLovinEventReceived(string ev) {
            if (ev.Contains("LOADEDBANNER ")) {
                EasyMonetizer.ShowMessage("Applovin: Banner Ad Loaded.");
                IsBannerLoaded = true;
                // Hiding right after the load keeps the banner off screen until ShowBannerAd.
                HideBannerAd();
            }
            else if (ev.Contains("LOADBANNERFAILED  ")) {
                EasyMonetizer.ShowMessage("Applovin: Banner Ad Load Failed.");
                IsBannerLoaded = false;
            }
            else if (ev.Contains("HIDDENINTER")) {
                AppLovin.PreloadInterstitial();
                EasyMonetizer.ShowMessage("Applovin: Interstitial Ad Hidden.");
                //The interstitial ad view is going to be hidden, re-load the ad.
            }
            else if (ev.Contains("REWARDAPPROVEDINFO")) {
                EasyMonetizer.ShowMessage("Applovin: Rewarded Ad Shown.");
                // Needs an EasyMonetizer component on this same GameObject to receive the reward.
                this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("AppLovin");
            }
            else if (ev.Contains("HIDDENREWARDED")) {
                //The incentivized ad view has disappeared, pre-load the next ad
                AppLovin.LoadRewardedInterstitial();
                EasyMonetizer.ShowMessage("Applovin: Rewarded Ad Hidden.");
            }
        }

    }

}
