using System;
using System.Collections.Generic;
using UnityEngine;


namespace BrireLio.EasyMonetizer
{
	/// <summary>
	/// EasyMonetizer is an all in one monetization and analytics solution for Unity.
	/// It assists in showing Ads and tracking ,console ingame events through a simple API 
	/// and lets you configure these tasks through a custom GUI . 
	/// </summary>
	public class EasyMonetizer : MonoBehaviour 
	{
		/// <summary>
		/// The Ad Networks which you want to have integrated into your Project.
		/// Note : You can play around the settings to control the sequencing and
		/// switching of Networks , during failure .
		/// </summary>
		private EM_UnityAnalytics 	_UnityAnalytics;
		private EM_AdColony 		_AdColony;
		private EM_AppLovin 		_AppLovin;
		private EM_Leadbolt 		_Leadbolt;
		private EM_RavenAds 		_RavenAds;
		private EM_UnityAds 		_UnityAds;
		private EM_Vungle 			_Vungle;

		/// <summary>
		/// Serializable lets Unity serialize and inspect the entries. SeqIndex mirrors the entry's
		/// position in its list, and Invert is the flag that AlternateSequence toggles.
		/// </summary>
		[Serializable]
		public class InvertSequence
		{
			public int SeqIndex;
			public bool Invert;

			public InvertSequence(int index, bool state)
			{
				SeqIndex = index;
				Invert = state;
			}
		}
			
		//Create a  list of Bit Vectors to manage  alternating state for different Ad types 
		private List<InvertSequence> BannerInvert  			= new List<InvertSequence> ();
		private List<InvertSequence> InterstitialInvert 	= new List<InvertSequence> ();
		private List<InvertSequence> RewardedVideoInvert	= new List<InvertSequence> ();
		private List<InvertSequence> NativeAdInvert			= new List<InvertSequence> ();


		/// <summary>
		///  Create a singleton instance of EasyMonetizer class.
		/// </summary>
		public static EasyMonetizer Instance { get; private set; }

		/// <summary>
		/// Subscribers receive no arguments, so they cannot tell which network delivered the
		/// reward.
		/// </summary>
		public delegate void OnRewardedVideoComplete();
	    public static event OnRewardedVideoComplete OnRewardedVideoCompleted;

		/// <summary>
		/// Destroys the duplicate of EasyMonetizer 
		/// and persist the Gameobject in memory on scene change.
		/// </summary>
		void Awake()
		{
			// A second EasyMonetizer, for example one in a scene loaded later, destroys its whole
			// GameObject. It returns before InitializeEM, so networks and analytics are set up
			// only once, on the first instance.
			if(	Instance != null) 
			{
				DestroyImmediate(this.gameObject);
				return;
			}
			else
			{
				// Instance is set before InitializeEM runs, so the components added during setup
				// already see the singleton.
				Instance = this;
				// The network and analytics components are added to this same GameObject, so they
				// survive scene loads along with it.
				DontDestroyOnLoad(this.gameObject);          
				InitializeEM();
			}
		}

		/// <summary>
		/// Starts the EasyMonetizer... 
		/// Initializes 'EasyMonetizer' components .
		/// </summary>
		private void InitializeEM()
		{
			// Setup the Analytics
			InitializeAnalytics();

			// Setup the Ad Networks 
			InitializeAdNetworks();
		}

		/// <summary>
		/// Initializes the analytics.
		/// </summary>
		private void InitializeAnalytics()
		{
			// Analytics is added before the ad networks. The event methods below all call into
			// _UnityAnalytics without a null check, so it must exist first.
			ShowMessage("Initializing Analytics!");

			// Initialize and Configure 'Unity Analytics'
			_UnityAnalytics 	= this.gameObject.AddComponent<EM_UnityAnalytics>();
		}
		/// <summary>
		/// Initializes the ad networks.
		/// </summary>
		private void InitializeAdNetworks ()
		{
			ShowMessage("Initializing Ad Networks!");

			// Initialize and Configure 'AdColony'
			_AdColony 			= this.gameObject.AddComponent<EM_AdColony>();
			_AdColony.InitializeNetwork(EMSettings.FetchAdColonyIDs());

			// Initialize and Configure 'AppLovin'
			_AppLovin 			= this.gameObject.AddComponent<EM_AppLovin>();
			_AppLovin.InitializeNetwork(EMSettings.FetchAppLovinIDs());

			// Initialize and Configure 'Leadbolt'
			_Leadbolt 			= this.gameObject.AddComponent<EM_Leadbolt>();
			_Leadbolt.InitializeNetwork(EMSettings.FetchLeadboltIDs());

			// Initialize and Configure 'RavenAds'
			_RavenAds 			= this.gameObject.AddComponent<EM_RavenAds>();
			// RavenAds is set up without IDs from EMSettings, unlike the other networks.
			_RavenAds.InitializeRavenAds();

			// Initialize and Configure 'UnityAds'
			_UnityAds 			= this.gameObject.AddComponent<EM_UnityAds>();
			_UnityAds.InitializeNetwork(EMSettings.FetchUnityAdsIDs());

			// Initialize and Configure 'Vungle'
			_Vungle 			= this.gameObject.AddComponent<EM_Vungle>();
			_Vungle.InitializeNetwork(EMSettings.FetchVungleIDs());

			// Create the Bit vector array based of the number of Network Sequences..
			for(int i = 0 ; i < EMSettings.GetBannerSequencesLength(); i++)
			{
				BannerInvert.Add(new InvertSequence (i , false));
			}

			for(int i = 0; i < EMSettings.GetInterstitialSequencesLength(); i++)
			{
				InterstitialInvert.Add(new InvertSequence (i , false));
			}

			for(int i = 0; i < EMSettings.GetRewardedVideoSequencesLength(); i++)
			{
				RewardedVideoInvert.Add(new InvertSequence (i , false));
			}

			for(int i = 0; i < EMSettings.GetNativeAdSequencesLength(); i++)
			{
				NativeAdInvert.Add (new InvertSequence (i , false));
			}
		}
		#region BANNERS:
		/// <summary>
		/// Displays the BANNER with Ad Network specified at the Index .
		/// </summary>
		/// <param name="Index">Index.</param>
		public void ShowBannerAd( int Index)
		{
			// Index <= length - 1 is the same as Index < length. An empty sequence list or an
			// index at or above its length only logs an error and shows nothing.
			if(EMSettings.GetBannerSequencesLength() > 0 && Index <= EMSettings.GetBannerSequencesLength() - 1)
			{
				// Check for Alternated Invert state on primary ad type , if Not Invert the primary ad type else invert and show it .
				if(EMSettings.GetBannerSequenceInvertStatus(Index) == true)
				{
					// The flag is only toggled when alternation is enabled for this index. When it
					// is disabled, the else branch below always tries the primary first and the
					// flag keeps its value.
					if(AlternateSequence(Index , BannerInvert) == false)
					{
						if(DisplayBannerAd(EMSettings.GetPrimaryBannerAdSequence(Index)))
						{
							ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryBannerAdSequenceName(Index) + ")");
						}
						else
						{
							DisplayBannerAd(EMSettings.GetSecondaryBannerAdSequence(Index));
							ShowMessage("Primary network ("+EMSettings.GetPrimaryBannerAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
								EMSettings.GetSecondaryBannerAdSequence(Index)+")");
						}
					}
					else
					{
						// In the inverted turn the secondary network is tried first and the
						// primary becomes the fallback. The log text calls the secondary "Primary
						// (Inverted)" for this turn only.
						if(DisplayBannerAd(EMSettings.GetSecondaryBannerAdSequence(Index)))
						{
							ShowMessage("Displaying Primary (Inverted) network ("+ EMSettings.GetSecondaryBannerAdSequence(Index) + ")");
						}
						else
						{
							DisplayBannerAd(EMSettings.GetPrimaryBannerAdSequence(Index));
							ShowMessage("Primary network ("+EMSettings.GetSecondaryBannerAdSequence(Index) +") failed. Displaying Secondary (Inverted) ad network ("+ 
								EMSettings.GetPrimaryBannerAdSequence(Index)+")");
						}
					}
				}
				else
				{
					if(DisplayBannerAd(EMSettings.GetPrimaryBannerAdSequence(Index)))
					{
						ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryBannerAdSequenceName(Index) + ")");
					}
					else
					{
						DisplayBannerAd(EMSettings.GetSecondaryBannerAdSequence(Index));
						ShowMessage("Primary network ("+EMSettings.GetPrimaryBannerAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
							EMSettings.GetSecondaryBannerAdSequence(Index)+")");
					}
				}
			}
			else
			{
				ShowError("Please specify a sequence(Banner) at index: ("+ Index + ") in EMSettings !");
			}
		}

		/// <summary>
		/// Hides the banner ad . 
		/// </summary>
		public void HideBannerAd()
		{
			if(EMSettings.GetBannerSequencesLength() > 0)
			{
				// Only AppLovin is hidden because DisplayBannerAd shows only AppLovin banners.
				_AppLovin.HideBannerAd();
			}
			else
			{
				ShowError("Please specify a sequence(Banner) in EMSettings !");
			}
		}
		#endregion

		#region Interstitials:
		/// <summary>
		/// Show the Interstitial Ad .
		/// </summary>
		/// <param name="Index">Index.</param>
		public void ShowInterstitialAd(int Index)
		{
			if(EMSettings.GetInterstitialSequencesLength() > 0 && Index <= EMSettings.GetInterstitialSequencesLength() - 1)
			{
				// Check for Alternated Invert state on primary ad type , if Not Invert the primary ad type else invert and show it .
				if(EMSettings.GetInterstitialSequenceInvertStatus(Index) == true)
				{
					if(AlternateSequence(Index , InterstitialInvert) == false)
					{
						if(DisplayInterstitialAd(EMSettings.GetPrimaryInterstitialAdSequence(Index)))
						{
							ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryInterstitialAdSequenceName(Index) + ")");
						}
						else
						{
							DisplayInterstitialAd(EMSettings.GetSecondaryInterstitialAdSequence(Index));
							ShowMessage("Primary network ("+EMSettings.GetPrimaryInterstitialAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
								EMSettings.GetSecondaryInterstitialAdSequenceName(Index)+")");
						}
					}
					else
					{
						if(DisplayInterstitialAd(EMSettings.GetSecondaryInterstitialAdSequence(Index)))
						{
							ShowMessage("Displaying Primary (Inverted) network ("+ EMSettings.GetSecondaryInterstitialAdSequenceName(Index) + ")");
						}
						else
						{
							DisplayInterstitialAd(EMSettings.GetPrimaryInterstitialAdSequence(Index));
							ShowMessage("Primary network ("+ EMSettings.GetSecondaryInterstitialAdSequenceName(Index) +") failed. Displaying Secondary (Inverted) ad network ("+ 
								EMSettings.GetPrimaryInterstitialAdSequenceName(Index)+")");
						}
					}
				}
				else
				{
					if(DisplayInterstitialAd(EMSettings.GetPrimaryInterstitialAdSequence(Index)))
					{
						ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryInterstitialAdSequenceName(Index) + ")");
					}
					else
					{
						DisplayInterstitialAd(EMSettings.GetSecondaryInterstitialAdSequence(Index));
						ShowMessage("Primary network ("+EMSettings.GetPrimaryInterstitialAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
							EMSettings.GetSecondaryInterstitialAdSequenceName(Index)+")");
					}
				}
			}
			else
			{
				ShowError("Please specify a sequence(Interstitial) at index: ("+ Index +") in EMSettings !");
			}
		}
		#endregion

		#region RewardedVideos:
		/// <summary>
		/// Show the Rewareded video Ad .
		/// </summary>
		/// <param name="Index">Index.</param>
		public void ShowRewardedVideoAd(int Index)
		{
			if(EMSettings.GetRewardedVideoSequencesLength() > 0 && Index <= EMSettings.GetRewardedVideoSequencesLength() - 1)
			{
				// Check for Alternated Invert state on primary ad type , if Not Invert the primary ad type else invert and show it .
				if(EMSettings.GetRewardedVideoSequenceInvertStatus(Index) == true)
				{
					if(AlternateSequence(Index , RewardedVideoInvert) == false)
					{
						if(DisplayRewardedVideoAd(EMSettings.GetPrimaryRewardedVideoAdSequence(Index)))
						{
							ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) + ")");
						}
						else
						{
							DisplayRewardedVideoAd(EMSettings.GetSecondaryRewardedVideoAdSequence(Index));
							ShowMessage("Primary network ("+EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
								EMSettings.GetSecondaryRewardedVideoAdSequence(Index)+")");
						}
					}
					else
					{
						if(DisplayRewardedVideoAd(EMSettings.GetSecondaryRewardedVideoAdSequence(Index)))
						{
							ShowMessage("Displaying Primary (Inverted) network ("+ EMSettings.GetSecondaryRewardedVideoAdSequenceName(Index) + ")");
						}
						else
						{
							DisplayRewardedVideoAd(EMSettings.GetPrimaryRewardedVideoAdSequence(Index));
							ShowMessage("Primary network ("+ EMSettings.GetSecondaryRewardedVideoAdSequenceName(Index) +") failed. Displaying Secondary (Inverted) ad network ("+ 
								EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index)+")");
						}
					}
				}
				else
				{
					if(DisplayRewardedVideoAd(EMSettings.GetPrimaryRewardedVideoAdSequence(Index)))
					{
						ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) + ")");
					}
					else
					{
						DisplayRewardedVideoAd(EMSettings.GetSecondaryRewardedVideoAdSequence(Index));
						ShowMessage("Primary network ("+EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
							EMSettings.GetSecondaryRewardedVideoAdSequence(Index)+")");
					}
				}
			}
			else
			{
				ShowError("Please specify a sequence(Rewarded Video) at index: ("+ Index +") in EMSettings !");
			}
		}
		#endregion
		#region NativeAds:
		/// <summary>
		/// Show the Native Ad with Network specified at Index ...
		/// </summary>
		/// <param name="Index">Index.</param>
		public void ShowNativeAd(int Index)
		{
			if(EMSettings.GetNativeAdSequencesLength() > 0 && Index <= EMSettings.GetNativeAdSequencesLength() - 1)
			{
				// Check for Alternated Invert state on primary ad type , if Not Invert the primary ad type else invert and show it .
				if(EMSettings.GetNativeAdSequenceInvertStatus(Index) == true)
				{
					if(AlternateSequence( Index , NativeAdInvert) == false)
					{
						if(DisplayNativeAd(EMSettings.GetPrimaryNativeAdSequence(Index)))
						{
							ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryNativeAdSequenceName(Index) + ")");
						}
						else
						{
							DisplayNativeAd(EMSettings.GetSecondaryNativeAdequence(Index));
							ShowMessage("Primary network ("+EMSettings.GetPrimaryNativeAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
								EMSettings.GetSecondaryNativeAdequenceName(Index)+")");
						}
					}
					else
					{
						if(DisplayNativeAd(EMSettings.GetSecondaryNativeAdequence(Index)))
						{
							ShowMessage("Displaying Primary (Inverted) network ("+ EMSettings.GetSecondaryNativeAdequenceName(Index) + ")");
						}
						else
						{
							DisplayNativeAd(EMSettings.GetPrimaryNativeAdSequence(Index));
							ShowMessage("Primary network ("+ EMSettings.GetSecondaryNativeAdequenceName(Index) +") failed. Displaying Secondary (Inverted) ad network ("+ 
								EMSettings.GetPrimaryNativeAdSequenceName(Index)+")");
						}
					}
				}
				else
				{
					if(DisplayNativeAd(EMSettings.GetPrimaryNativeAdSequence(Index)))
					{
						ShowMessage("Displaying Primary network ("+ EMSettings.GetPrimaryNativeAdSequenceName(Index) + ")");
					}
					else
					{
						DisplayNativeAd(EMSettings.GetSecondaryNativeAdequence(Index));
						ShowMessage("Primary network ("+EMSettings.GetPrimaryNativeAdSequenceName(Index) +") failed. Displaying secondary ad network ("+ 
							EMSettings.GetSecondaryNativeAdequenceName(Index)+")");
					}
				}

			}
			else
			{
				ShowError("Please specify a sequence(Native Ad) at index: ("+ Index +") in EMSettings !");
			}
		}

		/// <summary>
		/// Remove the native Ad ....
		/// </summary>
		public void HideNativeAd()
		{
			if(EMSettings.GetNativeAdSequencesLength() > 0)
			{


			}
			else
			{
				ShowError("Please specify a sequence(Native Ad) in EMSettings !");
			}
		}
		#endregion
		
		/// <summary>
		/// Check if any Rewarded Video ad is available according to the index specified in the Primary and Secondary 
		/// network in Ad settings ..
		/// </summary>
		/// <returns><c>true</c>, if rewarded video ad available  was checkd, <c>false</c> otherwise.</returns>
		/// <param name="Index">Index.</param>
		public bool IsRewardedVideoAvailable(int Index)
		{
			// This checks the primary network and then the secondary network. It reads
			// availability only and never calls AlternateSequence, so polling it does not change
			// which network the next ShowRewardedVideoAd tries first.
			if(EMSettings.GetRewardedVideoSequencesLength() > 0)
			{
				if(CheckRewardedVideoAdAvailability(EMSettings.GetPrimaryRewardedVideoAdSequence(Index)) == true)
				{
					return true;
				}
				else
				{
					if(CheckRewardedVideoAdAvailability(EMSettings.GetSecondaryRewardedVideoAdSequence(Index)) == true)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Shows the Raven Developer icon ad at any position of the screen ..
		/// </summary>
		public void ShowRavenIconAd()
		{

			_RavenAds.ShowRavenIcon();
		}

		/// <summary>
		/// Destroys the Raven icon ad ....
		/// </summary>
		public void HideRavenIconAd()
		{

			_RavenAds.DestroyIcon();
		}
			
		/// <summary>
		/// Shows the Raven Native. You can Control all the native controls  such as Icon,
		/// Title, Description, Button Text, Rating , Experience Time etc. from the Inspector .
		/// Please refer to the Documentation to setup , skin and show the Native Ad ..
		/// </summary>
		public void ShowRavenNativeAd()
		{
			_RavenAds.ShowRavenNativeAd();
		}
		public void HideRavenNativeAd()
		{
			_RavenAds.HideRavenNativeAd();
		}
		
		/// <summary>
		/// Shows the Raven Developer Interstitial Ad .....
		/// </summary>
		public bool ShowRavenInterstitialAd()
		{
			// The result from RavenAds is passed straight back to the caller, and nothing here
			// logs or falls back when it is false.
			return _RavenAds.ShowRavenInterstitial();
		}
		#region DisplayAdTypes:
		/// <summary>
		/// Returns true only when a network was asked to show an ad. APPLOVINBANNER is the only
		/// banner type with a case here, and every other type returns false.
		/// </summary>
		private bool DisplayBannerAd(BannerAdSequence.AdvertType network)
		{
			switch(network)
			{
				case BannerAdSequence.AdvertType.NONE:
				{
					return false;
				}
				case BannerAdSequence.AdvertType.APPLOVINBANNER:
				{
					if(_AppLovin.CheckBannerAdAvailability() == true)
					{
						_AppLovin.ShowBannerAd();
						return true;
					}
					else
					{
						return false;
						
					}
				}
				default:
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Each network is checked with its availability call before its show call. A true result
		/// means the show was requested after a positive check, not that the ad finished.
		/// </summary>
		private bool DisplayInterstitialAd(InterstitialAdSequence.AdvertType network)
		{
			switch (network) 
			{
				case InterstitialAdSequence.AdvertType.NONE: 
				{
					return false;
				}
				case InterstitialAdSequence.AdvertType.ADCOLONYVIDEOINTERSTITIAL: 
				{
					if(_AdColony.CheckInterstitialAdAvailability() == true)
					{
						_AdColony.ShowInterstitialAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case InterstitialAdSequence.AdvertType.APPLOVINVIDEOINTERSTITIAL: 
				{
					if(_AppLovin.CheckInterstitialAdAvailability() == true)
					{
						_AppLovin.ShowInterstitialAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case InterstitialAdSequence.AdvertType.LEADBOLTSTATICNTERSTITIAL: 
				{
					if(_Leadbolt.CheckInterstitialAdAvailability() == true)
					{
						_Leadbolt.ShowInterstitialAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case InterstitialAdSequence.AdvertType.UNITYADSVIDEOINTERSTITIAL: 
				{
					if(_UnityAds.CheckInterstitialAdAvailability() == true)
					{
						_UnityAds.ShowInterstitialAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case InterstitialAdSequence.AdvertType.VUNGLEVIDEOINTERSTITIAL: 
				{
					if(_Vungle.CheckInterstitialAdAvailability() == true)
					{
						_Vungle.ShowInterstitialAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				default :
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Any rewarded type without a case here falls to the default and is reported as
		/// unavailable. This method and DisplayRewardedVideoAd must list the same types, or
		/// availability and display will disagree.
		/// </summary>
		private bool CheckRewardedVideoAdAvailability(RewardedAdSequence.AdvertType network )
		{
			switch (network) 
			{
				case RewardedAdSequence.AdvertType.NONE: 
				{
					return false;
				}
				case RewardedAdSequence.AdvertType.APPLOVINREWARDEDVIDEO: 
				{
					return _AppLovin.CheckRewardedVideoAdAvailability();
				}
				case RewardedAdSequence.AdvertType.LEADBOLTREWARDEDVIDEO: 
				{
					return _Leadbolt.CheckRewardedVideoAdAvailability(); 
				}
				case RewardedAdSequence.AdvertType.UNTIYADSREWARDEDVIDEO: 
				{
					return _UnityAds.CheckRewardedVideoAdAvailability();
				}
				case RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO: 
				{
					return _Vungle.CheckRewardedVideoAdAvailability();
				}
				default :
				{
					return false;
				}
			}
		}
		/// <summary>
		/// This uses the same availability gate as the interstitials. Granting the reward is
		/// handled separately, through RewardedVideoCompleteCallBack.
		/// </summary>
		private bool DisplayRewardedVideoAd(RewardedAdSequence.AdvertType network )
		{
			switch (network) 
			{
				case RewardedAdSequence.AdvertType.NONE: 
				{
					return false;
				}
				case RewardedAdSequence.AdvertType.APPLOVINREWARDEDVIDEO: 
				{
					if(_AppLovin.CheckRewardedVideoAdAvailability() == true)
					{
						_AppLovin.ShowRewardedVideoAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case RewardedAdSequence.AdvertType.LEADBOLTREWARDEDVIDEO: 
				{
					if(_Leadbolt.CheckRewardedVideoAdAvailability() == true)
					{
						_Leadbolt.ShowRewardedVideoAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case RewardedAdSequence.AdvertType.UNTIYADSREWARDEDVIDEO: 
				{
					if(_UnityAds.CheckRewardedVideoAdAvailability() == true)
					{
						_UnityAds.ShowRewardedVideoAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				case RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO: 
				{
					if(_Vungle.CheckRewardedVideoAdAvailability() == true)
					{
						_Vungle.ShowRewardedVideoAd();
						return true;
					}
					else
					{
						return false;
					}
				}
				default :
				{
					return false;
				}
			}
		}
		private bool DisplayNativeAd(NativeAdSequence.AdvertType network)
		{
			switch (network) 
			{
			case NativeAdSequence.AdvertType.NONE : 
				{
					return false;
				}
			}

			return false;
		}
		#endregion
		#region Rewarded Video :
		/// <summary>
		/// Rewardeds the video complete call back.
		/// The main function controlling reward to the player ..
		/// Sends the OnRewardedVideoCompleteDelegate
		/// </summary>
		/// <param name="adNetwork">Ad network.</param>
		public void RewardedVideoCompleteCallBack(string adNetwork)
		{
			// Invoke the Reward Event Here ...
			if(OnRewardedVideoCompleted != null)
			{
				OnRewardedVideoCompleted.Invoke();
			}
		}
		#endregion
		#region General callbacks:
		/// <summary>
		/// Flips the alternation flag for this index and returns the value it had before the flip.
		/// Flags start false, so the first call returns false (primary first), the second returns
		/// true (secondary first), the third false again. Example: three banner requests at index 0
		/// try the primary, then the secondary, then the primary. The index must be below the list
		/// count built in InitializeAdNetworks, because the list is indexed directly.
		/// </summary>
		private bool AlternateSequence( int index , List<InvertSequence> SequenceIdentifer )
		{

			if(SequenceIdentifer[index].Invert == true)
			{
				SequenceIdentifer[index].Invert = false;
				return true;
			}
			else
			{
				SequenceIdentifer[index].Invert = true;
				return false;
			}
		}

        /// <summary>
        /// This is static so it can be called before or without an Instance. Output appears only
        /// when logs are enabled in EMSettings.
        /// </summary>
        public static void ShowMessage( string message)
		{
			if(EMSettings.IsShowLogsEnabled() == true)
			{
				Debug.Log("EasyMonetizer: " + message);
			}
		}

        /// <summary>
        /// This writes through Debug.Log at the same level as ShowMessage, with the same prefix and
        /// the same switch.
        /// </summary>
        public static void ShowWarning(string message)
		{
			if(EMSettings.IsShowLogsEnabled() == true)
			{
                Debug.Log("EasyMonetizer: " + message);
			}
		}

        /// <summary>
        /// This also uses Debug.Log, so errors are not marked as errors in the Unity console.
        /// Nothing is printed when logs are disabled.
        /// </summary>
        public static void ShowError(string message)
		{
			if(EMSettings.IsShowLogsEnabled() == true)
			{
                Debug.Log("EasyMonetizer: " + message);
			}
		}
		#endregion 
		#region Unity Analytics Events:
		/// <summary>
		/// Ravens the icon shown event.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="platform">Platform.</param>
		public void RavenIconShownEvent(string name , string platform)
		{
			_UnityAnalytics.IconAdShown(name , platform);
		}
		/// <summary>
		/// Ravens the interstitial shown event.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="platform">Platform.</param>
		public void RavenInterstitialShownEvent(string name , string platform)
		{
			_UnityAnalytics.InterstitialAdShown(name , platform);
		}
		/// <summary>
		/// Ravens the icon clicked event.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="platform">Platform.</param>
		public void RavenIconClickedEvent(string name , string platform)
		{
			_UnityAnalytics.IconAdClicked(name , platform);
		}
		/// <summary>
		/// Ravens the interstitial clicke event.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="platform">Platform.</param>
		public void RavenInterstitialClickeEvent(string name , string platform)
		{
			_UnityAnalytics.InterstitialAdClicked(name , platform);
		}

		/// <summary>
		/// Scenes the loaded event.
		/// </summary>
		/// <param name="currentScene">Current scene.</param>
		public void SceneLoadedEvent(string currentScene)
		{
			_UnityAnalytics.SceneLoadEvent(currentScene);
		}
		/// <summary>
		/// Scenes the loaded event.
		/// </summary>
		/// <param name="currentScene">Current scene.</param>
		/// <param name="levelIndex">Level index.</param>
		public void SceneLoadedEvent(string currentScene , int levelIndex)
		{

			_UnityAnalytics.SceneLoadEvent(currentScene , levelIndex);
		}

		/// <summary>
		/// Levels the completed event.
		/// </summary>
		/// <param name="levelIndex">Level index.</param>
		public void LevelCompletedEvent(int levelIndex)
		{
			// The level index is sent as text, for example 3 becomes "3".
			_UnityAnalytics.LevelCompleteEvent(levelIndex.ToString());
		}
		/// <summary>
		/// Levels the failed event.
		/// </summary>
		/// <param name="levelIndex">Level index.</param>
		public void LevelFailedEvent(int levelIndex)
		{
			_UnityAnalytics.LevelFailedEvent(levelIndex.ToString());
		}
		#endregion
	}
}
