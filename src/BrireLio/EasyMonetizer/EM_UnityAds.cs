/*
 * Wraps Unity Ads: InitializeNetwork starts the SDK with the stored app ID and the test-mode
 * setting. Interstitials use the default placement and rewarded video the "rewardedVideo"
 * placement. No load is ever requested here, so a miss just returns false. Only rewarded shows get
 * a result callback, and only a finished video reports a reward to the EasyMonetizer component on
 * this GameObject.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace BrireLio.EasyMonetizer
{
    public class EM_UnityAds : MonoBehaviour {

        UnityAdsIDs AdIDs;
        bool testMode;

        public void InitializeNetwork(UnityAdsIDs IDs) {
            EasyMonetizer.ShowMessage("Setting up UnityAds !");
            AdIDs = IDs;
            testMode = EMSettings.IsTestModeEnabled();
            // The guard makes repeated calls skip Initialize, and nothing is initialized where ads
            // are unsupported.
            if (Advertisement.isSupported && !Advertisement.isInitialized) {
                Advertisement.Initialize(AdIDs.AppID, testMode);
            }
        }

        public bool CheckInterstitialAdAvailability() {
            // With no argument, IsReady checks the default placement.
            return Advertisement.IsReady();
        }

        public bool CheckRewardedVideoAdAvailability() {
            return Advertisement.IsReady("rewardedVideo");
        }

        public bool ShowInterstitialAd() {
            bool state;
            if (Advertisement.IsReady()) {
                Advertisement.Show();
                EasyMonetizer.ShowMessage("Displaying UnityAds Interstitial.");
                state = true;
            }
            else {
                state = false;
            }
            return state;
        }

        public bool ShowRewardedVideoAd() {
            bool state;
            if (Advertisement.IsReady("rewardedVideo")) {
                ShowOptions options = new ShowOptions();
                // HandleShowResult runs with the outcome once the rewarded video ends.
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
                EasyMonetizer.ShowMessage("Displaying UnityAds Rewarded Video.");
                state = true;
            }
            else {
                state = false;
            }
            return state;
        }

        /// <summary>
        /// Only Finished grants a reward; Skipped and Failed are just logged.
        /// </summary>
        void HandleShowResult(ShowResult result) {
            switch (result) {
                case ShowResult.Finished:
                    EasyMonetizer.ShowMessage("Unity Ads: Video was completed.");
                    this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("UnityAds");
                    //reward the user.
                    break;
                case ShowResult.Skipped:
                    EasyMonetizer.ShowMessage("Unity Ads: Video was skipped.");
                    break;
                case ShowResult.Failed:
                    EasyMonetizer.ShowMessage("Unity Ads: Video failed to show.");
                    break;
            }
        }
    }
}
