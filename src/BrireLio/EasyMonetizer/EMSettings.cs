/*
 * Holds the Easy Monetizer configuration in one ScriptableObject asset: global and per-network
 * on/off flags, banner layout, the ordered ad-network sequences for each ad format, and per-store
 * ID sets for each network. Odin Inspector attributes lay these out as grouped boxes and foldouts,
 * and they wire buttons and change callbacks that use two unserialized flags, CanGetIDs and
 * EnableSave, to decide which buttons are active. At runtime, static getters read everything
 * through a lazily loaded singleton, Instance. The ID getters choose the Amazon Store set when the
 * device model names Amazon, and the Google Play set otherwise.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    [HideMonoScript]
    public class EMSettings : ScriptableObject
    {
        #region Properties

        #region General

        /// <summary>
        /// Master switch; when it is edited in the inspector, the change callback runs
        /// ToggleCompletePlugin, which copies the new value onto the analytics flag and all seven
        /// network flags of the Instance asset.
        /// </summary>
        [VerticalGroup("General", PaddingBottom = 3f)]
        [BoxGroup("General/GLOBAL SETTINGS")]
        [OnValueChanged("ToggleCompletePlugin")]
        [BoxGroup("General/GLOBAL SETTINGS/Toggle", false)]
        public bool EnablePlugin;

        #endregion

        #region Application

        /// <summary>
        /// Set as a side effect of ValidateSignature and used by the "Get AdNetwork IDs" button's
        /// EnableIf. Unity does not serialize private fields, so the value is lost on reload until
        /// the signature field is validated again.
        /// </summary>
        private bool CanGetIDs;
        /// <summary>
        /// True while network or analytics toggles have been edited and not yet saved. It disables
        /// the ID fetch button and switches which Save button is shown. Like CanGetIDs, it is not
        /// serialized and starts false after a reload.
        /// </summary>
        private bool EnableSave;

        /// <summary>
        /// ValidateInput sends every edit through ValidateSignature, which decides both the error
        /// shown here and whether ID fetching is allowed.
        /// </summary>
        [VerticalGroup("Application", PaddingBottom = 3f)]
        [BoxGroup("Application/APPLICATION SETTINGS")]
        [BoxGroup("Application/APPLICATION SETTINGS/Signature", false)]
        [ValidateInput("ValidateSignature", "Please provide your user signature !", InfoMessageType.Error)]
        public string UserSignature = string.Empty;

        [BoxGroup("Application/APPLICATION SETTINGS/Brand", false)]
        public BrandNames Brand;

        /// <summary>
        /// Display-only; InitializeGDK overwrites it with Application.identifier every time the
        /// inspector draws, so edits made here do not persist.
        /// </summary>
        [BoxGroup("Application/APPLICATION SETTINGS/Bundle", false)]
        [DisplayAsString]
        public string BundleIdentifier;

        [BoxGroup("Application/APPLICATION SETTINGS/Logs", false)]
        public bool ShowLogs;

        /// <summary>
        /// Every flag from here through Vungle marks the settings dirty through EnableSaveButton
        /// when edited in the inspector. The same flags drive the EnableIf on each network's ID
        /// fields further down.
        /// </summary>
        [BoxGroup("Application/APPLICATION SETTINGS")]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Analytics")]
        [OnValueChanged("EnableSaveButton")]
        public bool UnityAnalytics;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks")]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AdColony", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool AdColony;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AppLovin", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool AppLovin;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/Leadbolt", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool Leadbolt;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/RavenAds", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool RavenAds;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/StartApp", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool StartApp;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/UnityAds", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool UnityAds;

        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/Vungle", false)]
        [OnValueChanged("EnableSaveButton")]
        public bool Vungle;

        #endregion

        #region Settings

        /// <summary>
        /// The info box is tied to the TestMode member, so Odin shows it only while TestMode is
        /// true.
        /// </summary>
        [VerticalGroup("Settings", PaddingBottom = 5f)]
        [BoxGroup("Settings/AD NETWORK SEQUENCES")]
        [BoxGroup("Settings/AD NETWORK SEQUENCES/Test", false)]
        [InfoBox("Enabled test mode for AppLovin and Unity Ads. For rest of the networks please refer to the Easy Monetizer documentation.", InfoMessageType.Info, "TestMode")]
        public bool TestMode;

        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS")]
        [BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false)]
        public BannerSizes BannerSize;

        [BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false)]
        public BannerPositions BannerPosition;

        /// <summary>
        /// Row order matters: InitializeGDK rewrites each entry's Index to its list position, and
        /// the runtime getters look entries up by that same position.
        /// </summary>
        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS")]
        [TableList] public List<BannerAdSequence> BannerAdSequences = new List<BannerAdSequence>();

        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/INTERSTITIAL ADS")]
        [TableList] public List<InterstitialAdSequence> InterstitialAdSequences = new List<InterstitialAdSequence>();

        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/REWARDED ADS")]
        [TableList] public List<RewardedAdSequence> RewardedAdSequences = new List<RewardedAdSequence>();

        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/NATIVE ADS")]
        [TableList] public List<NativeAdSequence> NativeAdSequences = new List<NativeAdSequence>();

        #endregion

        #region Ad Network IDs

        /// <summary>
        /// Each network has Google Play, Amazon Store and Apple Store ID sets. They stay editable
        /// only while the matching network flag is on, and SetupAdNetworkIDs and ResetAdNetworkIDs
        /// overwrite them as a group.
        /// </summary>
        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY")]
        [EnableIf("AdColony")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Google Play")]
        [LabelText("Google Play IDs")]
        public AdColonyIDs AdColonyGooglePlay;

        [EnableIf("AdColony")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Amazon Store")]
        [LabelText("Amazon Store IDs")]
        public AdColonyIDs AdColonyAmazonStore;

        [EnableIf("AdColony")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Apple Store")]
        [LabelText("Apple Store IDs")]
        public AdColonyIDs AdColonyAppleStore;

        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN")]
        [EnableIf("AppLovin")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Google Play")]
        [LabelText("Google Play IDs")]
        public AppLovinIDs AppLovinGooglePlay;

        [EnableIf("AppLovin")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Amazon Store")]
        [LabelText("Amazon Store IDs")]
        public AppLovinIDs AppLovinAmazonStore;

        [EnableIf("AppLovin")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Apple Store")]
        [LabelText("Apple Store IDs")]
        public AppLovinIDs AppLovinAppleStore;

        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT")]
        [EnableIf("Leadbolt")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Google Play")]
        [LabelText("Google Play IDs")]
        public LeadboltIDs LeadboltGooglePlay;

        [EnableIf("Leadbolt")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Amazon Store")]
        [LabelText("Amazon Store IDs")]
        public LeadboltIDs LeadboltAmazonStore;

        [EnableIf("Leadbolt")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Apple Store")]
        [LabelText("Apple Store IDs")]
        public LeadboltIDs LeadboltAppleStore;

        /// <summary>
        /// RavenAds is the only network here with no per-store ID set; it only has an icon
        /// placement, read at runtime through GetRavenIconPosition.
        /// </summary>
        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/RAVENADS")]
        [EnableIf("RavenAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/RAVENADS/Icon Ad Settings")]
        [LabelText("Icon Position")]
        public IconPosition IconAdPosition;

        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/STARTAPP")]
        [EnableIf("StartApp")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/STARTAPP/Google Play")]
        [LabelText("Google Play IDs")]
        public StartAppIDs StartAppGooglePlay;

        [EnableIf("StartApp")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/STARTAPP/Amazon Store")]
        [LabelText("Amazon Store IDs")]
        public StartAppIDs StartAppAmazonStore;

        [EnableIf("StartApp")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/STARTAPP/Apple Store")]
        [LabelText("Apple Store IDs")]
        public StartAppIDs StartAppAppleStore;

        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS")]
        [EnableIf("UnityAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Google Play")]
        [LabelText("Google Play IDs")]
        public UnityAdsIDs UnityAdsGooglePlay;

        [EnableIf("UnityAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Amazon Store")]
        [LabelText("Amazon Store IDs")]
        public UnityAdsIDs UnityAdsAmazonStore;

        [EnableIf("UnityAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Apple Store")]
        [LabelText("Apple Store IDs")]
        public UnityAdsIDs UnityAdsAppleStore;

        [VerticalGroup("AdNetwordIDs", PaddingBottom = 5f)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE")]
        [EnableIf("Vungle")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Google Play")]
        [LabelText("Google Play IDs")]
        public VungleIDs VungleGooglePlay;

        [EnableIf("Vungle")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Amazon Store")]
        [LabelText("Amazon Store IDs")]
        public VungleIDs VungleAmazonStore;

        [EnableIf("Vungle")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Apple Store")]
        [LabelText("Apple Store IDs")]
        public VungleIDs VungleAppleStore;

        /// <summary>
        /// Hidden but still serialized because they are public. SetupAdNetworkIDs reads these three
        /// per-store holders on the Instance asset to build the visible per-network ID fields.
        /// </summary>
        [HideInInspector] public AdIds GooglePlayStoreIds = new AdIds();
        [HideInInspector] public AdIds AmazonStoreIds = new AdIds();
        [HideInInspector] public AdIds AppleStoreIds = new AdIds();

        #endregion

        #region BUTTONS

        /// <summary>
        /// Clickable only when the signature has passed validation (CanGetIDs) and there are no
        /// unsaved toggle edits (EnableSave false).
        /// </summary>
        [HorizontalGroup("Application/APPLICATION SETTINGS/Split", 0.5f, PaddingRight = 2f)]
        [BoxGroup("Application/APPLICATION SETTINGS/Split/Button1", false)]
        [Button("Get AdNetwork IDs", ButtonSizes.Medium)]
        [GUIColor(0, 1, 0, 1)]
        [DisableIf("EnableSave")]
        [EnableIf("CanGetIDs")]
        private void GetAdNetworkIDs()
        {
            // SetupAdNetworkIDs builds every visible ID field from the three hidden AdIds holders,
            // so anything that fills those holders has to run before it.
            FetchAdIDs();
            SetupAdNetworkIDs();
        }

        /// <summary>
        /// The two Save buttons share one slot. This green one shows while EnableSave is false, and
        /// the red SaveButton2 shows while it is true. Both only clear the flag, which re-enables
        /// the ID fetch button.
        /// </summary>
        [HorizontalGroup("Application/APPLICATION SETTINGS/Split", 0.3f, PaddingRight = 2f)]
        [BoxGroup("Application/APPLICATION SETTINGS/Split/Button2", false)]
        [HideIf("EnableSave", true)]
        [Button("Save", ButtonSizes.Medium)]
        [GUIColor(0, 1, 0, 1)]
        private void SaveButton1()
        {
            EnableSave = false;
        }

        [BoxGroup("Application/APPLICATION SETTINGS/Split/Button2", false)]
        [ShowIf("EnableSave", true)]
        [Button("Save", ButtonSizes.Medium)]
        [GUIColor(1, 0, 0, 1)]
        private void SaveButton2()
        {
            EnableSave = false;
        }

        /// <summary>
        /// Clears only the 18 per-store ID fields. Network flags, the signature, the sequences and
        /// the hidden AdIds holders keep their values, so fetching IDs again rebuilds the same
        /// sets.
        /// </summary>
        [HorizontalGroup("Application/APPLICATION SETTINGS/Split", 0.2f, PaddingLeft = 2f)]
        [BoxGroup("Application/APPLICATION SETTINGS/Split/Button4", false)]
        [Button("Reset", ButtonSizes.Medium)]
        [GUIColor(1f, 0, 0, 1)]
        private void ResetEM()
        {
            ResetAdNetworkIDs();
        }

        #endregion

        #region ODINS

        /// <summary>
        /// Odin calls this on every inspector repaint, so the work here must stay cheap and must
        /// give the same result when repeated.
        /// </summary>
        [OnInspectorGUI]
        private void InitializeGDK()
        {
            BundleIdentifier = Application.identifier;
            // Each sequence list is renumbered so that Index equals list position. For example,
            // deleting the middle row of three leaves Index values 0 and 2, and the next repaint
            // turns them into 0 and 1.
            if (BannerAdSequences.Count > 0)
            {
                for (int i = 0; i < BannerAdSequences.Count; i++)
                {
                    // The entry is read, changed and written back into the list. If the sequence
                    // type is a struct, changing Index on a copy alone would leave the list
                    // element unchanged.
                    BannerAdSequence temp = BannerAdSequences[i];
                    temp.Index = i;
                    BannerAdSequences[i] = temp;
                }
            }

            if (InterstitialAdSequences.Count > 0)
            {
                for (int i = 0; i < InterstitialAdSequences.Count; i++)
                {
                    InterstitialAdSequence temp = InterstitialAdSequences[i];
                    temp.Index = i;
                    InterstitialAdSequences[i] = temp;
                }
            }

            if (RewardedAdSequences.Count > 0)
            {
                for (int i = 0; i < RewardedAdSequences.Count; i++)
                {
                    RewardedAdSequence temp = RewardedAdSequences[i];
                    temp.Index = i;
                    RewardedAdSequences[i] = temp;
                }
            }

            if (NativeAdSequences.Count > 0)
            {
                for (int i = 0; i < NativeAdSequences.Count; i++)
                {
                    NativeAdSequence temp = NativeAdSequences[i];
                    temp.Index = i;
                    NativeAdSequences[i] = temp;
                }
            }
        }

        /// <summary>
        /// Odin passes the new field value as signature. An empty value fails first. Otherwise the
        /// length of UserSignature must be from 35 to 55 characters inclusive, so 34 or 56
        /// characters fail. Every outcome also sets CanGetIDs.
        /// </summary>
        private bool ValidateSignature(string signature, ref string errorMessage)
        {
            if (signature == string.Empty)
            {
                errorMessage = "Please provide your user signature !";
                CanGetIDs = false;
                return false;
            }

            if (UserSignature.Length < 35 || UserSignature.Length > 55)
            {
                errorMessage = "Please provide a valid user signature !";
                CanGetIDs = false;
                return false;
            }

            CanGetIDs = true;
            return true;
        }

        /// <summary>
        /// Target of the OnValueChanged callbacks on the analytics and network flags. It only sets
        /// the dirty flag; the Save buttons clear it again.
        /// </summary>
        private void EnableSaveButton()
        {
            EnableSave = true;
        }

        #endregion

        #endregion

        #region ToggleBooleans

        /// <summary>
        /// Each toggle below writes to the asset returned by Instance, not to whatever object the
        /// caller holds. If no settings asset exists in Resources, the change lands on an in-memory
        /// copy.
        /// </summary>
        public static void ToggleUnityAnalytics(bool state)
        {
            Instance.UnityAnalytics = state;
        }

        public static void ToggleAdColony(bool state)
        {
            Instance.AdColony = state;
        }

        public static void ToggleAppLovin(bool state)
        {
            Instance.AppLovin = state;
        }

        public static void ToggleLeadbolt(bool state)
        {
            Instance.Leadbolt = state;
        }

        public static void ToggleRavenAds(bool state)
        {
            Instance.RavenAds = state;
        }

        public static void ToggleStartApp(bool state)
        {
            Instance.StartApp = state;
        }

        public static void ToggleUnityAds(bool state)
        {
            Instance.UnityAds = state;
        }

        public static void ToggleVungle(bool state)
        {
            Instance.Vungle = state;
        }

        /// <summary>
        /// Applies one state to all eight analytics and network flags in a fixed order. It does not
        /// touch EnablePlugin itself, and it leaves ID fields and sequences unchanged.
        /// </summary>
        public static void ToggleCompletePlugin(bool state)
        {
            ToggleUnityAnalytics(state);
            ToggleAdColony(state);
            ToggleAppLovin(state);
            ToggleLeadbolt(state);
            ToggleRavenAds(state);
            ToggleStartApp(state);
            ToggleUnityAds(state);
            ToggleVungle(state);
        }

        #endregion

        #region Methodds

        /// <summary>
        /// Resources.Load takes a path relative to a Resources folder, with no extension. The asset
        /// must therefore sit at Resources/BrireLio/EasyMonetizer/EMSettings.asset, matching these
        /// three parts.
        /// </summary>
        private const string EMSettingsAssetName = "EMSettings";
        private const string EMSettingsPath = "Resources/BrireLio/EasyMonetizer";
        private const string EMSettingsAssetExtension = ".asset";

        /// <summary>
        /// Cached singleton behind every static getter; it stays null until the first access of
        /// Instance.
        /// </summary>
        private static EMSettings instance;

        private static EMSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    // Resources.Load returns null when no asset is found at that path, and the
                    // cast with as gives null if the asset is not an EMSettings. Either case falls
                    // through to creating a fresh instance.
                    instance = Resources.Load("BrireLio/EasyMonetizer/EMSettings") as EMSettings;
                    if (instance == null)
                    {
                        // The fallback lives only in memory, with empty sequence lists and all
                        // flags false. It is cached, so later calls do not retry the load, and
                        // sequence getters called with an index will throw because the lists are
                        // empty.
                        instance = CreateInstance<EMSettings>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Substring match on the device model that checks exactly two spellings, so "Amazon" or
        /// "amazon" anywhere in the model string counts. All other models, including one reporting
        /// "AMAZON", go to the Google Play branch of the Fetch*IDs getters.
        /// </summary>
        public static bool IsAmazonDevice()
        {
            if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
            {
                return true;
            }
            return false;
        }

        public static string GetUserSignature()
        {
            return Instance.UserSignature;
        }

        public static BrandNames GetProjectBrand()
        {
            return Instance.Brand;
        }

        public static IconPosition GetRavenIconPosition()
        {
            return Instance.IconAdPosition;
        }

        public static BannerSizes FetchBannerSize()
        {
            return Instance.BannerSize;
        }

        public static BannerPositions FetchBannerPosition()
        {
            return Instance.BannerPosition;
        }

        /// <summary>
        /// Each Fetch*IDs getter below follows the same pattern: the Amazon Store set on an Amazon
        /// device, the Google Play set on every other device model. The Apple Store fields are not
        /// returned by any of them. The result can be null after ResetAdNetworkIDs.
        /// </summary>
        public static AdColonyIDs FetchAdColonyIDs()
        {
            if (IsAmazonDevice())
                return Instance.AdColonyAmazonStore;

            return Instance.AdColonyGooglePlay;
        }

        public static AppLovinIDs FetchAppLovinIDs()
        {
            if (IsAmazonDevice())
                return Instance.AppLovinAmazonStore;

            return Instance.AppLovinGooglePlay;
        }

        public static LeadboltIDs FetchLeadboltIDs()
        {
            if (IsAmazonDevice())
                return Instance.LeadboltAmazonStore;

            return Instance.LeadboltGooglePlay;
        }

        public static StartAppIDs FetchStartAppIDs()
        {
            if (IsAmazonDevice())
                return Instance.StartAppAmazonStore;

            return Instance.StartAppGooglePlay;
        }

        public static UnityAdsIDs FetchUnityAdsIDs()
        {
            if (IsAmazonDevice())
                return Instance.UnityAdsAmazonStore;

            return Instance.UnityAdsGooglePlay;
        }

        public static VungleIDs FetchVungleIDs()
        {
            if (IsAmazonDevice())
                return Instance.VungleAmazonStore;

            return Instance.VungleGooglePlay;
        }

        public static bool IsShowLogsEnabled()
        {
            return Instance.ShowLogs;
        }

        public static bool IsTestModeEnabled()
        {
            return Instance.TestMode;
        }

        /// <summary>
        /// These Length getters give the valid upper bound for the indexed getters below. Indices
        /// must be from 0 to Count - 1, or List's indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public static int GetBannerSequencesLength()
        {
            return Instance.BannerAdSequences.Count;
        }

        public static int GetInterstitialSequencesLength()
        {
            return Instance.InterstitialAdSequences.Count;
        }

        public static int GetRewardedVideoSequencesLength()
        {
            return Instance.RewardedAdSequences.Count;
        }

        public static int GetNativeAdSequencesLength()
        {
            return Instance.NativeAdSequences.Count;
        }

        /// <summary>
        /// Returns the sequence entry's Alt flag for the given row. Like every indexed getter here,
        /// it uses list position, which InitializeGDK keeps equal to each entry's Index.
        /// </summary>
        public static bool GetBannerSequenceInvertStatus(int index)
        {
            return Instance.BannerAdSequences[index].Alt;
        }

        public static bool GetInterstitialSequenceInvertStatus(int index)
        {
            return Instance.InterstitialAdSequences[index].Alt;
        }

        public static bool GetRewardedVideoSequenceInvertStatus(int index)
        {
            return Instance.RewardedAdSequences[index].Alt;
        }

        public static bool GetNativeAdSequenceInvertStatus(int index)
        {
            return Instance.NativeAdSequences[index].Alt;
        }

        /// <summary>
        /// Primary and secondary getters return the enum values that Primary/SecondaryNetwork hold
        /// for the row. The *Name variants further down return the same values as text.
        /// </summary>
        public static BannerAdSequence.AdvertType GetPrimaryBannerAdSequence(int index)
        {
            return Instance.BannerAdSequences[index].PrimaryNetwork;
        }

        public static BannerAdSequence.AdvertType GetSecondaryBannerAdSequence(int index)
        {
            return Instance.BannerAdSequences[index].SecondaryNetwork;
        }

        public static InterstitialAdSequence.AdvertType GetPrimaryInterstitialAdSequence(int index)
        {
            return Instance.InterstitialAdSequences[index].PrimaryNetwork;
        }

        public static InterstitialAdSequence.AdvertType GetSecondaryInterstitialAdSequence(int index)
        {
            return Instance.InterstitialAdSequences[index].SecondaryNetwork;
        }

        public static RewardedAdSequence.AdvertType GetPrimaryRewardedVideoAdSequence(int index)
        {
            return Instance.RewardedAdSequences[index].PrimaryNetwork;
        }

        public static RewardedAdSequence.AdvertType GetSecondaryRewardedVideoAdSequence(int index)
        {
            return Instance.RewardedAdSequences[index].SecondaryNetwork;
        }

        public static NativeAdSequence.AdvertType GetPrimaryNativeAdSequence(int index)
        {
            return Instance.NativeAdSequences[index].PrimaryNetwork;
        }

        public static NativeAdSequence.AdvertType GetSecondaryNativeAdequence(int index)
        {
            return Instance.NativeAdSequences[index].SecondaryNetwork;
        }

        /// <summary>
        /// The enum's ToString gives the member name for a defined value, and the numeric text for
        /// a value with no matching member.
        /// </summary>
        public static string GetPrimaryBannerAdSequenceName(int index)
        {
            BannerAdSequence sequence = Instance.BannerAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryBannerAdSequenceName(int index)
        {
            BannerAdSequence sequence = Instance.BannerAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        public static string GetPrimaryInterstitialAdSequenceName(int index)
        {
            InterstitialAdSequence sequence = Instance.InterstitialAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryInterstitialAdSequenceName(int index)
        {
            InterstitialAdSequence sequence = Instance.InterstitialAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        public static string GetPrimaryRewardedVideoAdSequenceName(int index)
        {
            RewardedAdSequence sequence = Instance.RewardedAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryRewardedVideoAdSequenceName(int index)
        {
            RewardedAdSequence sequence = Instance.RewardedAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        public static string GetPrimaryNativeAdSequenceName(int index)
        {
            NativeAdSequence sequence = Instance.NativeAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryNativeAdequenceName(int index)
        {
            NativeAdSequence sequence = Instance.NativeAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        private void FetchAdIDs()
        {
        }

        /// <summary>
        /// Reads the hidden per-store holders from the Instance asset and writes new ID objects
        /// into this object's fields; the two are the same asset when the asset loaded from
        /// Resources is the one being inspected. Running it again replaces all 18 fields with fresh
        /// objects.
        /// </summary>
        private void SetupAdNetworkIDs()
        {
            AdColonyGooglePlay = new AdColonyIDs(Instance.GooglePlayStoreIds.adColonyAppId, Instance.GooglePlayStoreIds.adColonyInterstitalZoneIDZoneId);
            AdColonyAmazonStore = new AdColonyIDs(Instance.AmazonStoreIds.adColonyAppId, Instance.AmazonStoreIds.adColonyInterstitalZoneIDZoneId);
            AdColonyAppleStore = new AdColonyIDs(Instance.AppleStoreIds.adColonyAppId, Instance.AppleStoreIds.adColonyInterstitalZoneIDZoneId);

            AppLovinGooglePlay = new AppLovinIDs(Instance.GooglePlayStoreIds.applovinSDKKey);
            AppLovinAmazonStore = new AppLovinIDs(Instance.AmazonStoreIds.applovinSDKKey);
            AppLovinAppleStore = new AppLovinIDs(Instance.AppleStoreIds.applovinSDKKey);

            LeadboltGooglePlay = new LeadboltIDs(Instance.GooglePlayStoreIds.leadboltAPIKey);
            LeadboltAmazonStore = new LeadboltIDs(Instance.AmazonStoreIds.leadboltAPIKey);
            LeadboltAppleStore = new LeadboltIDs(Instance.AppleStoreIds.leadboltAPIKey);

            StartAppGooglePlay = new StartAppIDs(Instance.GooglePlayStoreIds.startappAccountId, Instance.GooglePlayStoreIds.startappApplicationId);
            StartAppAmazonStore = new StartAppIDs(Instance.AmazonStoreIds.startappAccountId, Instance.AmazonStoreIds.startappApplicationId);
            StartAppAppleStore = new StartAppIDs(Instance.AppleStoreIds.startappAccountId, Instance.AppleStoreIds.startappApplicationId);

            UnityAdsGooglePlay = new UnityAdsIDs(Instance.GooglePlayStoreIds.unityAdsAppId);
            UnityAdsAmazonStore = new UnityAdsIDs(Instance.AmazonStoreIds.unityAdsAppId);
            UnityAdsAppleStore = new UnityAdsIDs(Instance.AppleStoreIds.unityAdsAppId);

            // Vungle takes three values per store: the app ID, then the interstitial placement,
            // then the rewarded video placement.
            VungleGooglePlay = new VungleIDs(Instance.GooglePlayStoreIds.vungleAppId,
                Instance.GooglePlayStoreIds.vungleInterstitialPlacementID, Instance.GooglePlayStoreIds.vungleRewardedVideoPlacementID);
            VungleAmazonStore = new VungleIDs(Instance.AmazonStoreIds.vungleAppId,
                Instance.AmazonStoreIds.vungleInterstitialPlacementID, Instance.AmazonStoreIds.vungleRewardedVideoPlacementID);
            VungleAppleStore = new VungleIDs(Instance.AppleStoreIds.vungleAppId,
                Instance.AppleStoreIds.vungleInterstitialPlacementID, Instance.AppleStoreIds.vungleRewardedVideoPlacementID);
        }

        /// <summary>
        /// Nulls each of the 18 per-store ID fields (six networks times three stores). Until IDs
        /// are fetched again, the Fetch*IDs getters return null for these networks.
        /// </summary>
        private void ResetAdNetworkIDs()
        {
            AdColonyGooglePlay = null;
            AdColonyAmazonStore = null;
            AdColonyAppleStore = null;

            AppLovinGooglePlay = null;
            AppLovinAmazonStore = null;
            AppLovinAppleStore = null;

            LeadboltGooglePlay = null;
            LeadboltAmazonStore = null;
            LeadboltAppleStore = null;

            StartAppGooglePlay = null;
            StartAppAmazonStore = null;
            StartAppAppleStore = null;

            UnityAdsGooglePlay = null;
            UnityAdsAmazonStore = null;
            UnityAdsAppleStore = null;

            VungleGooglePlay = null;
            VungleAmazonStore = null;
            VungleAppleStore = null;
        }

        #endregion
    }
}
