/*
 * Drives the Leadbolt AppTracker SDK for two placements, "inapp" for interstitials and "reward"
 * for rewarded video. InitializeNetwork instantiates the SDK prefab from Resources under this
 * object, sets the screen to auto-rotate, starts a session, subscribes to the module-closed event
 * and caches both placements. The show methods check readiness by placement name and start caching
 * on a miss. Each close recaches that placement, and a close flagged as rewarded is reported to
 * the EasyMonetizer component on this GameObject.
 */
using UnityEngine;


namespace BrireLio.EasyMonetizer
{
    public class EM_Leadbolt : MonoBehaviour {

        LeadboltIDs AdIDs;
        GameObject LeadboltPrefab;

        public void InitializeNetwork(LeadboltIDs IDs) {
            EasyMonetizer.ShowMessage("Setting up Leadbolt !");
            AdIDs = IDs;
            // The prefab must exist at this Resources path as a GameObject; the as cast gives null
            // otherwise.
            LeadboltPrefab = Resources.Load("BrireLio/EasyMonetizer/Leadbolt/AppTrackerAndroid") as GameObject;
            Instantiate(LeadboltPrefab, this.gameObject.transform);
            Screen.orientation = ScreenOrientation.AutoRotation;
            AppTrackerUnitySDK.AppTrackerAndroid.startSession(AdIDs.APIKey, true);
            // Each call to InitializeNetwork adds another subscription, and each one runs
            // onModuleClosedEvent on every close.
            AppTrackerUnitySDK.AppTrackerAndroid.onModuleClosedEvent += onModuleClosedEvent;
            RequestInterstitialAd();
            RequestRewardedVideoAd();
        }


        public bool CheckInterstitialAdAvailability() {
            return AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("inapp");
        }

        public bool CheckRewardedVideoAdAvailability() {
            return AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("reward");
        }

        public bool ShowInterstitialAd() {
            bool state;
            if (AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("inapp")) {
                // A placement that is ready is displayed by loadModule.
                AppTrackerUnitySDK.AppTrackerAndroid.loadModule("inapp");
                EasyMonetizer.ShowMessage("Displaying Leadbolt Interstitial.");
                state = true;
            }
            else {
                // A miss starts a load, so a later check may succeed.
                RequestInterstitialAd();
                state = false;
            }
            return state;
        }

        public bool ShowRewardedVideoAd() {
            bool state;
            if (AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("reward")) {
                AppTrackerUnitySDK.AppTrackerAndroid.loadModule("reward");
                EasyMonetizer.ShowMessage("Displaying Leadbolt Rewarded Video.");
                state = true;
            }
            else {
                RequestRewardedVideoAd();
                state = false;
            }
            return state;
        }

        void RequestInterstitialAd() {
            AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
        }

        void RequestRewardedVideoAd() {
            AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("reward");
        }

        /// <summary>
        /// The placement is the name of the closed placement, "inapp" or "reward" as used here;
        /// reward decides whether a reward is reported.
        /// </summary>
        void onModuleClosedEvent(string placement, bool reward)
        {
            print("onModuleClosed:" + placement);
            // A shown placement is used up, so it is cached again for the next show.
            AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache(placement);
            if (reward)
            {
                EasyMonetizer.ShowMessage("Leadbolt: Rewarded Video was completed.");
                this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("Leadbolt");
                //Add your rewards to user
            }
        }

    }
}
