// Sound, store, billing and ads: remove-ads and restore, menu ads, the sound controller, the store,
// ad sequencing, analytics and the ad settings' editor buttons (jobs 9, 11 and 28-32), then the
// rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using BrireLio.EasyMonetizer;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;
using static MenuTests;

public class MonetizationTests : GameTest
{
	/// <summary>The billing data's first product: remove-ads.</summary>
	static readonly string RemoveAdsId = NPSettings.Billing.Products[0].ProductIdentifier;

	/// <summary>
	/// Resources.Load returns null when nothing is at this path, and the cast then yields null, so
	/// the failure only shows at the caller's first member access.
	/// </summary>
	static EMSettings Settings()
	{
		return (EMSettings)Resources.Load("BrireLio/EasyMonetizer/EMSettings");
	}

	/// <summary>An editor button of the settings asset: a private method the inspector calls.</summary>
	static object Press(EMSettings settings, string button, params object[] args)
	{
		// Only non-public instance methods are found, so a public or static button name gives null
		// and Invoke throws; Invoke writes by-ref parameter results back into args, which is how
		// callers read args[1] afterwards.
		return typeof(EMSettings).GetMethod(button, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, args);
	}

	/// <summary>What the game logs while action runs (a call not made through a host command).</summary>
	static string Logged(Action action)
	{
		// Each log message is appended on its own line; stack traces and log types are dropped.
		StringBuilder log = new StringBuilder();
		Application.LogCallback add = (message, stackTrace, type) => log.AppendLine(message);
		Application.logMessageReceived += add;
		try
		{
			action();
		}
		finally
		{
			// Unsubscribing in finally keeps the static log event from feeding this builder after
			// a failing action.
			Application.logMessageReceived -= add;
		}
		return log.ToString();
	}

	#region Jobs

	// Remove ads and restore: unpaid answers, then a paid remove-ads and a coin pack.
	[Fact]
	public void RemoveAdsAndRestore_BillingOutcomes()
	{
		StartGame();
		Run("click RemoveAds");
		// The failure dialog only appears after the wait, so billing answers a step later than the
		// click.
		Assert.Contains("Dialog \"Purchase Failed\"", Run("wait 0.1"));
		Run("press Ok");
		Run("click Restore");
		Assert.Contains("You have not purchased any items.", Run("wait 0.1"));
		Run("press Ok");
		// Neither failed answer may write save data.
		Assert.Null(Saved());

		// A banner is shown first so that the paid remove-ads has one to hide.
		Run("call EasyMonetizer.ShowBannerAd 0");
		// The purchase is finished directly rather than through a host command, so its log is
		// captured with Logged.
		string paid = Logged(() => Billing.FinishPurchaseForTest(RemoveAdsId, eBillingTransactionState.PURCHASED, eBillingTransactionVerificationState.SUCCESS));
		Assert.Contains("AppLovin banner hidden", paid);
		Assert.Contains("Dialog \"Item Purchased\"", paid);
		Assert.True(Saved().RemoveAds);
		// With RemoveAds set, showing a banner logs nothing, even when asked for directly.
		Assert.DoesNotContain("banner shown", Logged(AdsManager.ShowBanner));
		Run("press Ok");

		// The coin pack is a consumable: starting from 0 coins, one purchase saves exactly 1000.
		Billing.FinishPurchaseForTest("coins_1000", eBillingTransactionState.PURCHASED, eBillingTransactionVerificationState.SUCCESS);
		Assert.Equal(1000, Saved().Coins);
	}

	// From the second menu visit on an interstitial, the cross-promotion icon and a banner;
	// no interstitial or banner once ads are removed.
	[Fact]
	public void MenuAds_FromSecondVisitUntilRemoved()
	{
		// The first menu visit, made by starting the game, shows no interstitial and no banner.
		string first = StartGame();
		Assert.DoesNotContain("interstitial shown", first);
		Assert.DoesNotContain("banner shown", first);

		// The icon also needs this flag; MenuAds_NeedServerFlags shows that neither flag alone is
		// enough.
		GDKSettings.SetCrossPromoEnabled(true);
		string second = Load("MainMenu");
		Assert.Contains("AppLovin interstitial shown", second);
		Assert.Contains("RavenAds icon shown", second);
		Assert.Contains("AppLovin banner shown", second);

		// With the banner hidden first, a banner in the third visit would have to be shown anew by
		// that load.
		Run("call EasyMonetizer.HideBannerAd");
		// Only the in-memory flag is set; the menu reads it without a save.
		SaveData.Instance.RemoveAds = true;
		string third = Load("MainMenu");
		Assert.Contains("RavenAds icon shown", third);
		Assert.DoesNotContain("interstitial shown", third);
		Assert.DoesNotContain("banner shown", third);
	}

	// Music, crossfade, pause/resume/stop, one-shot effects and the saved mixer volumes.
	[Fact]
	public void Sound_MusicEffectsAndVolumes()
	{
		// The saved volumes drive the mixer parameters, while the music source itself starts at
		// volume 1.
		SaveBeforeStart(new SaveData { MusicVolume = 0.4f, SFXVolume = 0.6f, PlayerName = "ACE" });
		StartGame();
		Assert.Equal(0.4f, Mixer("MusicVolume"));
		Assert.Equal(0.6f, Mixer("SFXVolume"));
		Assert.Contains("BGAudioSource playing MenusMusic volume 1", Run("show"));

		// The crossfade is traced in time: at 0.5 s the old clip is still fading out (between 0.4
		// and 0.75); by 1.5 s the new clip is fading in from near silence (0 to 0.2); by 4.5 s it
		// has settled at 0.8.
		Run("call GDK_SFXController.CrossFadeMusicLoop GamePlayMusic");
		Run("wait 0.5");
		AudioSource music = GameObject.Find("BGAudioSource").GetComponent<AudioSource>();
		Assert.Equal("MenusMusic", music.clip.name);
		Assert.InRange(music.volume, 0.4f, 0.75f);
		Run("wait 1");
		Assert.Equal("GamePlayMusic", music.clip.name);
		Assert.InRange(music.volume, 0f, 0.2f);
		Run("wait 3");
		Assert.Contains("BGAudioSource playing GamePlayMusic volume 0.8", Run("show"));

		Run("call GDK_SFXController.PauseMusicLoop");
		Assert.DoesNotContain("BGAudioSource playing", Run("show"));
		// ResumMusicLoop is the controller's own name for resuming.
		Run("call GDK_SFXController.ResumMusicLoop");
		Assert.Contains("BGAudioSource playing GamePlayMusic", Run("show"));
		Run("call GDK_SFXController.StopMusicLoop");
		Assert.DoesNotContain("BGAudioSource playing", Run("show"));

		// One-shot effects play on a separate source, so stopping the music does not affect them.
		Run("call GDK_SFXController.PlaySingleSFX LevelComplete");
		Assert.Contains("SFXAudioSource playing LevelComplete", Run("show"));
	}

	// The store: too few coins, confirm with Cancel and Purchase, a currency item, freeze.
	[Fact]
	public void Store_BuysCoinItemsAndPassesCurrencyItems()
	{
		StartGame();
		Run("click Store");
		Assert.True(Shown("StorePanel"));
		Assert.Equal("100 Bullets", GameObject.Find("Item_onehundred_bullets").transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text);

		// At 0 coins, the price of 100 is out of reach, so no confirmation is asked.
		Assert.Contains("You don't have enough Coin.", Run("click Item_onehundred_bullets"));
		Run("press Ok");

		// With 150 coins, Cancel leaves 150, and Purchase leaves 150 − 100 = 50, both in memory
		// and in the save.
		SaveData.Instance.Coins = 150;
		Assert.Contains("Do you want to buy 100 Bullets for 100 Coin?", Run("click Item_onehundred_bullets"));
		Run("press Cancel");
		Assert.Equal(150, SaveData.Instance.Coins);
		Run("click Item_onehundred_bullets");
		Assert.Contains("100 Bullets Added to Your Inventory !", Run("press Purchase"));
		Assert.Equal(50, SaveData.Instance.Coins);
		Assert.Equal(50, Saved().Coins);

		// A currency item goes to billing instead of being paid with coins, and billing refuses it
		// here.
		Run("click Item_coins_1000");
		Assert.Contains("Unable to purchase item", Run("wait 0.1"));
		Run("press Ok");
		Run("click CloseStore");
		Assert.False(Shown("StorePanel"));

		// Opened with true, the store freezes time (timeScale 0), and closing it restores 1.
		Run("call GDK_StoreManager.OpenStore true");
		Assert.Equal(0f, Time.timeScale);
		Run("click CloseStore");
		Assert.Equal(1f, Time.timeScale);
	}

	// Primary first, secondary on failure, alternation where the sequence says so.
	[Fact]
	public void AdSequencing_PrimaryFallbackAndAlternation()
	{
		StartGame();
		int rewards = 0;
		// The event is static, so the handler is removed in finally to keep the counter from
		// outliving this test.
		EasyMonetizer.OnRewardedVideoComplete count = () => rewards++;
		EasyMonetizer.OnRewardedVideoCompleted += count;
		try
		{
			// Sequence 0: the primary network, then the secondary while the primary reloads.
			Assert.Contains("AppLovin interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 0"));
			// Called again at once, the primary is still reloading, so the secondary serves.
			Assert.Contains("UnityAds interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 0"));

			// Sequence 1 alternates: primary, secondary, primary; both are loaded at each turn, so
			// only the alternation picks the network.
			Assert.Contains("AdColony interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 1"));
			// Each wait lets both networks finish loading, so only the sequence's alternation
			// decides who shows.
			Run("wait 0.1");
			Assert.Contains("Vungle interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 1"));
			Run("wait 0.1");
			Assert.Contains("AdColony interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 1"));

			// Sequence 2's primary caches its placement again after each show.
			Assert.Contains("Leadbolt interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 2"));
			Run("wait 0.1");
			Assert.Contains("Leadbolt interstitial shown", Run("call EasyMonetizer.ShowInterstitialAd 2"));

			// An index with no sequence logs the request and shows no ad at all.
			string unknown = Run("call EasyMonetizer.ShowInterstitialAd 7");
			Assert.Contains("Please specify a sequence(Interstitial) at index: (7)", unknown);
			Assert.DoesNotContain("shown", unknown);

			Assert.Contains("AppLovin banner shown", Run("call EasyMonetizer.ShowBannerAd 0"));
			Assert.Contains("AppLovin banner hidden", Run("call EasyMonetizer.HideBannerAd"));

			// Rewarded: primary, then secondary while the primary reloads; both completions reward.
			Assert.Contains("UnityAds rewarded shown", Run("call EasyMonetizer.ShowRewardedVideoAd 0"));
			Assert.Contains("Vungle rewarded shown", Run("call EasyMonetizer.ShowRewardedVideoAd 0"));
			// Completions arrive after a short wait; one from each network gives 2.
			Run("wait 0.1");
			Assert.Equal(2, rewards);

			// Vungle's finish event for a rewarded video closed early grants nothing.
			var finished = (Action<string, AdFinishedEventArgs>)typeof(Vungle).GetField("onAdFinishedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			finished(EMSettings.FetchVungleIDs().RewardedVideoPlacementID, new AdFinishedEventArgs { IsCompletedView = false });
			Assert.Equal(2, rewards);
		}
		finally
		{
			EasyMonetizer.OnRewardedVideoCompleted -= count;
		}
	}

	// Scene loads, level results and shown cross-promotion ads reach analytics.
	[Fact]
	public void Analytics_EventsReachAnalytics()
	{
		// Starting the game already logs the main menu's scene load, without a level.
		Assert.Contains("Analytics SceneLoad: scene=MainMenu", StartGame());
		Assert.Contains("Analytics SceneLoad: scene=GamePlay, level=2", Run("call EasyMonetizer.SceneLoadedEvent GamePlay 2"));
		Assert.Contains("Analytics LevelComplete: level=3", Run("call EasyMonetizer.LevelCompletedEvent 3"));
		Assert.Contains("Analytics LevelFailed: level=2", Run("call EasyMonetizer.LevelFailedEvent 2"));
		Assert.Contains("Analytics IconAdShown: name=BRIRELIO, platform=Android", Run("call EasyMonetizer.ShowRavenIconAd"));
		Assert.Contains("Analytics InterstitialAdShown: name=BRIRELIO, platform=Android", Run("call EasyMonetizer.ShowRavenInterstitialAd"));
	}

	// The ad settings' editor buttons: signature check, Reset, Get IDs, toggles, store IDs.
	[Fact]
	public void EMSettingsEditor_ButtonsFillAndClearIds()
	{
		EMSettings settings = Settings();
		// The second slot is filled by the method with its message.
		object[] args = { settings.UserSignature, null };
		Assert.True((bool)Press(settings, "ValidateSignature", args));

		// Reset clears the per-network IDs, which Fetch then returns as null.
		Press(settings, "ResetEM");
		Assert.Null(settings.AdColonyGooglePlay);
		Assert.Null(EMSettings.FetchVungleIDs());

		// Fetch picks the store on each call from the device model, so after this model change the
		// same settings return Amazon IDs.
		Press(settings, "GetAdNetworkIDs");
		Assert.Equal("app-adcolony-gp-0000", EMSettings.FetchAdColonyIDs().AppID);
		Assert.Equal("REWARDED-GP-0000", EMSettings.FetchVungleIDs().RewardedVideoPlacementID);
		SystemInfo.deviceModel = "Amazon KFTT";
		Assert.Equal("app-adcolony-amz-0000", EMSettings.FetchAdColonyIDs().AppID);
		Assert.Equal("applovin-sdk-key-amz-0000", EMSettings.FetchAppLovinIDs().SDKKey);

		EMSettings.ToggleVungle(false);
		Assert.False(settings.Vungle);
		// Unticking EnablePlugin: the inspector calls the method its OnValueChanged names.
		string onChanged = (string)typeof(EMSettings).GetField("EnablePlugin").GetCustomAttributesData()
			.First(a => a.AttributeType.Name == "OnValueChangedAttribute").ConstructorArguments[0].Value;
		typeof(EMSettings).GetMethod(onChanged).Invoke(null, new object[] { false });
		Assert.False(settings.AdColony || settings.AppLovin || settings.UnityAds);
	}

	#endregion

	#region Rules

	[Fact]
	public void Billing_UnverifiedTransaction_GrantsNothing()
	{
		StartGame();
		string output = Logged(() =>
		{
			// A failed verification grants neither the remove-ads nor the coins, shows no dialog
			// and saves nothing.
			Billing.FinishPurchaseForTest(RemoveAdsId, eBillingTransactionState.PURCHASED, eBillingTransactionVerificationState.FAILED);
			Billing.FinishPurchaseForTest("coins_1000", eBillingTransactionState.PURCHASED, eBillingTransactionVerificationState.FAILED);
		});
		Assert.DoesNotContain("Dialog", output);
		Assert.False(SaveData.Instance.RemoveAds);
		Assert.Equal(0, SaveData.Instance.Coins);
		Assert.Null(Saved());
	}

	[Fact]
	public void Billing_Restore_GivesBackOnlyNonConsumables()
	{
		StartGame();
		// A restore gives back remove-ads but not the consumable coin pack, so coins stay at 0.
		Billing.FinishRestoreForTest(RemoveAdsId, "coins_1000");
		Assert.True(Saved().RemoveAds);
		Assert.Equal(0, SaveData.Instance.Coins);
	}

	/// <summary>
	/// Each row turns one flag off; the interstitial and the banner follow the ads flag, and the
	/// icon shows in neither row.
	/// </summary>
	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void MenuAds_NeedServerFlags(bool adsOn, bool crossPromo)
	{
		StartGame();
		GDKSettings.SetAdvertisementsEnabled(adsOn);
		GDKSettings.SetCrossPromoEnabled(crossPromo);
		string visit = Load("MainMenu");
		Assert.Equal(adsOn, visit.Contains("AppLovin interstitial shown"));
		Assert.Equal(adsOn, visit.Contains("AppLovin banner shown"));
		Assert.DoesNotContain("RavenAds icon shown", visit);
	}

	/// <summary>
	/// The menu music must start again both after a switch to gameplay music and after a stop.
	/// </summary>
	[Fact]
	public void Sound_MenuMusicStartsAgainAfterGameplayMusicOrStop()
	{
		StartGame();
		Run("call GDK_SFXController.PlayMusicLoop GamePlayMusic");
		Run("call GDK_SFXController.PlayMusicLoop MenusMusic");
		Assert.Contains("BGAudioSource playing MenusMusic", Run("show"));
		Run("call GDK_SFXController.StopMusicLoop");
		Run("call GDK_SFXController.PlayMusicLoop MenusMusic");
		Assert.Contains("BGAudioSource playing MenusMusic", Run("show"));
	}

	[Theory]
	[InlineData("EM_AppLovin")]
	[InlineData("EM_Leadbolt")]
	public void RewardedCompletion_FromAnyNetwork_RaisesEvent(string network)
	{
		StartGame();
		int rewards = 0;
		EasyMonetizer.OnRewardedVideoComplete count = () => rewards++;
		EasyMonetizer.OnRewardedVideoCompleted += count;
		try
		{
			// Calling a network's own show method still raises the shared completion event once.
			Assert.Contains("rewarded shown", Run("call " + network + ".ShowRewardedVideoAd"));
			Run("wait 0.1");
			Assert.Equal(1, rewards);
		}
		finally
		{
			EasyMonetizer.OnRewardedVideoCompleted -= count;
		}
	}

	[Fact]
	public void EMSettings_SignatureMustBe35To55Characters()
	{
		EMSettings settings = Settings();
		FieldInfo canGetIds = typeof(EMSettings).GetField("CanGetIDs", BindingFlags.Instance | BindingFlags.NonPublic);
		// The lengths sit on both sides of each bound: 34 and 56 fail, 35 and 55 pass, and 0 gets
		// its own message.
		foreach (int length in new[] { 0, 34, 35, 55, 56 })
		{
			settings.UserSignature = new string('s', length);
			object[] args = { settings.UserSignature, null };
			bool valid = (bool)Press(settings, "ValidateSignature", args);
			Assert.Equal(length >= 35 && length <= 55, valid);
			// CanGetIDs mirrors the check's result on every length.
			Assert.Equal(valid, (bool)canGetIds.GetValue(settings));
			Assert.Equal(valid ? null : length == 0 ? "Please provide your user signature !" : "Please provide a valid user signature !", args[1]);
		}
	}

	/// <summary>
	/// Matching is case-insensitive: "amazon kindle" gets the Amazon ID, while "Pixel 7" gets the
	/// Google Play one.
	/// </summary>
	[Theory]
	[InlineData("Amazon Fire HD", "unityads-game-amz-0000")]
	[InlineData("amazon kindle", "unityads-game-amz-0000")]
	[InlineData("Pixel 7", "unityads-game-gp-0000")]
	public void EMSettings_AmazonDevicesGetAmazonIds(string model, string appId)
	{
		SystemInfo.deviceModel = model;
		Assert.Equal(appId, EMSettings.FetchUnityAdsIDs().AppID);
	}

	#endregion
}
