/*
 * Wraps the Vungle SDK with one interstitial and one rewarded placement taken from VungleIDs.
 * InitializeNetwork passes both placement IDs to Vungle.init and then subscribes to two events:
 * initialization loads both placements, and a finished ad reloads the placement that finished. On
 * the rewarded placement a finish reports a reward to the EasyMonetizer component on this
 * GameObject only when the view was completed. The show methods play an available ad and otherwise
 * request a load.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrireLio.EasyMonetizer
{
    public class EM_Vungle : MonoBehaviour {

        VungleIDs AdIDs;

        public void InitializeNetwork(VungleIDs IDs) {
            EasyMonetizer.ShowMessage("Setting up Vungle !");
            AdIDs = IDs;
            // The dictionary only gathers the IDs as keys; its bool values are not read here. The
            // two IDs must differ and be non-null, since the initializer's Add throws on a
            // duplicate or null key.
            Dictionary<string, bool> placements = new Dictionary<string, bool>() {
                { AdIDs.InterstitialPlacementID, false },
                { AdIDs.RewardedVideoPlacementID, false },
            };
            string[] Keys = new string[placements.Keys.Count];
            placements.Keys.CopyTo(Keys, 0);
            // Each call to InitializeNetwork also adds another pair of event handlers below.
            Vungle.init(AdIDs.AppID, Keys);

            // Set up initialize callback.
            Vungle.onInitializeEvent += () => {
                // Initialise successful, load an ad.
                EasyMonetizer.ShowMessage("Vungle SDK Initialized !");
                // Both placements are first loaded once the SDK reports it is initialized.
                RequestInterstitialAd();
                RequestRewardedVideoAd();
            };
            // Set up a "done viewing ad" callback.
            Vungle.onAdFinishedEvent += (placementID, args) => {
                EasyMonetizer.ShowMessage("Ad finished - " + "placementID " + placementID + ", was call to action " +
                "clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);
                // A finish on the rewarded placement grants a reward only for a completed view.
                if(placementID == AdIDs.InterstitialPlacementID) {
                    // The interstitial is reloaded whether or not the view was completed.
                    RequestInterstitialAd();
                }
                else if (placementID == AdIDs.RewardedVideoPlacementID) {
                    if (args.IsCompletedView)
                        this.gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("Vungle");
                    //Add your rewards to user
                    RequestRewardedVideoAd();
                }
            };
        }

        /// <summary>
        /// Depends on AdIDs, which InitializeNetwork sets.
        /// </summary>
        public bool CheckInterstitialAdAvailability() {
            return Vungle.isAdvertAvailable(AdIDs.InterstitialPlacementID);
        }

        public bool CheckRewardedVideoAdAvailability() {
            return Vungle.isAdvertAvailable(AdIDs.RewardedVideoPlacementID);
        }

        public bool ShowInterstitialAd() {
            bool state;
            if (Vungle.isAdvertAvailable(AdIDs.InterstitialPlacementID)) {
                Vungle.playAd(AdIDs.InterstitialPlacementID);
                EasyMonetizer.ShowMessage("Displaying Vungle Interstitial.");
                state = true;
            }
            else {
                RequestInterstitialAd();
                state = false;
            }
            return state;
        }

        public bool ShowRewardedVideoAd() {
            bool state;
            if (Vungle.isAdvertAvailable(AdIDs.RewardedVideoPlacementID)) {
                Vungle.playAd(AdIDs.RewardedVideoPlacementID);
                EasyMonetizer.ShowMessage("Displaying Vungle Rewarded Video.");
                state = true;
            }
            else {
                RequestRewardedVideoAd();
                state = false;
            }
            return state;
        }

        /// <summary>
        /// Called on init, after each finish and after a missed show.
        /// </summary>
        void RequestInterstitialAd() {
            Vungle.loadAd(AdIDs.InterstitialPlacementID);
        }

        void RequestRewardedVideoAd() {
            Vungle.loadAd(AdIDs.RewardedVideoPlacementID);
        }

    }
}
