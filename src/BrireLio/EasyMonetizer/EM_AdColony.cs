using UnityEngine;
using AdColony;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Wraps the AdColony SDK for one interstitial zone. The loaded ad is held in InterstitalAd,
    /// which stays null until the SDK hands one back through OnRequestInterstitial.
    /// </summary>
    public class EM_AdColony : MonoBehaviour {

        AdColonyIDs AdIDs;
        InterstitialAd InterstitalAd;
        /// <summary>
        /// Guards the static SDK events so each handler is added once per component, even though
        /// both Start and InitializeNetwork call SetupDelegates.
        /// </summary>
        bool delegatesRegistered = false;

        void Start(){
            SetupDelegates();
        }

        public void InitializeNetwork(AdColonyIDs IDs) {
            AdIDs = IDs;
            SetupDelegates();
            EasyMonetizer.ShowMessage("Setting up AdColony !");
            // Only the interstitial zone is configured, so every request below must use this same
            // zone.
            string[] zoneIds = new string[] { AdIDs.InterstitalZoneID };
            var appOptions = new AppOptions();
            appOptions.AdOrientation = AdOrientationType.AdColonyOrientationAll;
            AdColony.Ads.Configure(AdIDs.AppID, appOptions, zoneIds);
        }

        public bool CheckInterstitialAdAvailability() {
            // A null ad means none is loaded yet, so asking for availability also starts a new
            // request.
            if (InterstitalAd == null) {
                RequestInterstitialAd();
                return false;
            }
            return true;
        }

        public bool ShowInterstitialAd() {
            bool state;
            if (InterstitalAd != null) {
                Ads.ShowAd(InterstitalAd);
                EasyMonetizer.ShowMessage("Displaying AdColony Interstitial.");
                state = true;
            }
            else {
                RequestInterstitialAd();
                state = false;
            }
            return state;
        }

        void RequestInterstitialAd() {
            // Clears the held ad first, so the old one is never reported as available while the
            // new request is pending.
            InterstitalAd = null;
            AdOptions options = new AdOptions();
            options.ShowPrePopup = true;
            options.ShowPostPopup = true;
            AdColony.Ads.RequestInterstitialAd(AdIDs.InterstitalZoneID, options);
        }

        void SetupDelegates() {
            // Later calls return here, so a retry through InitializeNetwork cannot stack duplicate
            // handlers.
            if (delegatesRegistered) {
                return;
            }
            delegatesRegistered = true;

            // Configure callback is optional, and also overridable.
            // Only one configure callback should be registered for the lifetime of AdColony.
            AdColony.Ads.OnConfigurationCompleted += (zones_) => {
                // `AdColony.Zone`s describe a placement available in the AdColony server UI. (These were previously referred to as "Zone" objects.)
                // The list returned on the callback is a List<AdColony.Zone>
                if (zones_ != null && zones_.Count > 0) {  // The device is configured correctly.
                    EasyMonetizer.ShowMessage("AdColony Configured !");
                    RequestInterstitialAd();
                }
                else { // The device is improperly configured.
                    EasyMonetizer.ShowWarning("AdColony Configuration Failed !");
                    // Retries configuration on an empty or null zone list. A device that keeps
                    // failing will keep reconfiguring with no limit.
                    this.InitializeNetwork(this.AdIDs); // retry
                }
            };
            // Ad Availability Callback 
            AdColony.Ads.OnRequestInterstitial += (fullscreenAd) => {
                EasyMonetizer.ShowMessage("AdColony.Ads.OnRequestInterstitial called" + fullscreenAd.ZoneId);
                InterstitalAd = fullscreenAd;
            };
            // Open Callback
            // This is called when the ad opens.
            AdColony.Ads.OnOpened += (fullscreenAd) => {
                EasyMonetizer.ShowMessage("AdColony.Ads.OnOpened called");
                // The ad being shown is used up once it opens, so a fresh one is requested at
                // once.
                this.RequestInterstitialAd();
            };
            // This is called when the loaded ad expires.
            AdColony.Ads.OnExpiring += (fullscreenAd) => {
                EasyMonetizer.ShowMessage("AdColony.Ads.OnExpiring called");
                this.RequestInterstitialAd();
            };
            // The In-App Purchase delegate
            // This is called when the user expected to engaged in in-app purchase as a result of overlay ad tap.
            AdColony.Ads.OnIAPOpportunity += (fullscreenAd, iapProductId_, engagement_) => {
                Debug.Log("AdColony.Ads.OnIAPOpportunity called");
                // we don't handle IAP now, so here is nothing we can implement according to this delegate
            };
            // The CustomMessageDelegate
            // This is called when a custom message is received from AdColony.
            // The message is a JSON containing a format of `{"message_body": "foo", "message_type": "bar"}`.
            AdColony.Ads.OnCustomMessageReceived += (type, message) => {
                Debug.Log(string.Format("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
            };
        }

    }
}
