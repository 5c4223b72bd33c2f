// Builders of the menu scenes: the objects each scene file would hold, wired as the scene wires them.
using System.Collections.Generic;
using System.Linq;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using static SceneKit;

/// <summary>
/// Builds each menu scene's objects and passes them to the scripts through Set, by field name.
/// </summary>
public static class MenuScenes
{
	/// <summary>The first scene: the splash script and the managers kept across scenes.</summary>
	public static void SplashScreen()
	{
		GDK_SplashScreen splash = Obj("SplashScreen").AddComponent<GDK_SplashScreen>();
		Set(splash, "NextScene", Scenes.MainMenu);
		// The splash waits 2 seconds before its next scene, the main menu.
		Set(splash, "WaitTime", 2f);
		Img("Logo", Obj("Canvas").transform);

		Obj("EasyMonetizer").AddComponent<EasyMonetizer>();

		GameObject sound = Obj("GDK_SFXController");
		GDK_SFXController sfx = sound.AddComponent<GDK_SFXController>();
		// The music source loops. Music and effects each get a child AudioSource.
		AudioSource music = Obj("BGAudioSource", sound.transform).AddComponent<AudioSource>();
		music.loop = true;
		Set(sfx, "BGAudioSource", music);
		Set(sfx, "SFXAudioSource", Obj("SFXAudioSource", sound.transform).AddComponent<AudioSource>());
		foreach (string clip in new[] { "GameSplash", "MenusMusic", "GamePlayMusic", "LevelComplete", "LevelFailed", "CountDown", "ButtonPress", "VirtualItemPurchase", "CurrencyItemPurchase" })
			Set(sfx, clip, Clip(clip));
		// A fresh mixer named "SoundMixer", read back by GameHost when it shows the scene.
		Set(sfx, "SoundMixer", new AudioMixer { name = "SoundMixer" });
		Set(sfx, "menuMusicVolume", 1f);
		// Menu music plays at volume 1 and gameplay music at 0.8.
		Set(sfx, "gameplayMusicVolume", 0.8f);

		// In-app items from the billing settings, as the controller's "Get Identifiers" button fills them.
		BillingProduct[] products = NPSettings.Billing.Products;
		GDK_InAppController inApp = Obj("GDK_InAppController").AddComponent<GDK_InAppController>();
		Set(inApp, "NonConsumeableItems", products.Where(p => !p.IsConsumable)
			.Select(p => new GDK_InAppController.NonConsumeableItem(p.ProductIdentifier) { DisplayMessage = p.Description }).ToList());
		Set(inApp, "ConsumeableItems", products.Where(p => p.IsConsumable)
			.Select(p => new GDK_InAppController.ConsumeableItem(p.ProductIdentifier) { CoinsAmount = Coins(p), DisplayMessage = Coins(p) + " coins added to your account!" }).ToList());

		GameObject storeObject = Obj("GDK_StoreManager");
		GDK_StoreManager store = storeObject.AddComponent<GDK_StoreManager>();
		// The store panel starts inactive and holds the coin count and a close button.
		Transform panel = Obj("StorePanel", storeObject.transform, false).transform;
		Set(store, "StorePanel", panel.gameObject);
		Set(store, "Coins", Txt("Coins", panel, "0"));
		Btn("CloseStore", panel, () => store.CloseStore());
		Set(store, "VirtualItems", new List<GDK_StoreManager.VirtualItem>
		{
			new GDK_StoreManager.VirtualItem { Name = "100 Bullets", Description = "A hundred bullets for your weapons.", Identifier = "onehundred_bullets", Currency = CurrencyTypes.Coin, Price = 100, Icon = Spr("Bullets"), ItemButton = StoreItem("Item_onehundred_bullets", panel) }
		});
		List<GDK_StoreManager.CurrencyItem> currencyItems = new List<GDK_StoreManager.CurrencyItem>();
		for (int i = 0; i < products.Length; i++)
		{
			if (!products[i].IsConsumable)
				continue;
			// i indexes all products, non-consumables included, so the indices can skip. Price
			// depends on position among consumables only: 0.99, 4.99, 8.99, and so on. The third
			// consumable gives 2 × 4 + 0.99, shown as "$8.99".
			currencyItems.Add(new GDK_StoreManager.CurrencyItem(products[i].Name, i, products[i].Description, products[i].ProductIdentifier)
			{
				Price = "$" + (currencyItems.Count * 4 + 0.99f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
				CurrencyType = CurrencyTypes.Coin,
				AmountToGive = Coins(products[i]),
				Icon = Spr("Coins"),
				ItemButton = StoreItem("Item_" + products[i].ProductIdentifier, panel)
			});
		}
		Set(store, "CurrencyItems", currencyItems);
	}

	static int Coins(BillingProduct product)
	{
		// Reads the leading digits of the product name: "500 Coins" gives 500. A name with no
		// leading digit gives int.Parse an empty string, which throws.
		return int.Parse(new string(product.Name.TakeWhile(char.IsDigit).ToArray()));
	}

	/// <summary>A store item's button with the children the store fills: Name, Price, Icon.</summary>
	static Button StoreItem(string name, Transform parent)
	{
		// Adds the Name, Price and Icon children to the item button.
		Button button = Btn(name, parent);
		Txt("Name", button.transform);
		Txt("Price", button.transform);
		Img("Icon", button.transform);
		return button;
	}

	public static void MainMenu()
	{
		GDK_MainMenu menu = Obj("MainMenu").AddComponent<GDK_MainMenu>();
		Set(menu, "NextScene", Scenes.LevelSelection);
		Set(menu, "EnableLoadingScreen", true);
		Transform canvas = Obj("Canvas").transform;
		Set(menu, "playerName", Txt("PlayerName", canvas));
		Btn("Play", canvas, menu.PlayGame);
		Btn("Survival", canvas, menu.SurvivalMode);
		Btn("Multiplayer", canvas, menu.MultiplayerMode);
		Btn("Settings", canvas, menu.OpenSettingsScreen);
		// The store is built by the splash scene. The lambda reads GDK_StoreManager.Instance at
		// click time, not while the menu is built.
		Btn("Store", canvas, () => GDK_StoreManager.Instance.OpenStore());
		Btn("FBPage", canvas, menu.OpenFBPage);
		Btn("MoreGames", canvas, menu.OpenMoreGames);
		Btn("Rate", canvas, menu.RateGame);
		Btn("RemoveAds", canvas, menu.RemoveAds);
		Btn("Restore", canvas, menu.RestorePurchases);
		Btn("Reset", canvas, menu.ResetGame);
		Btn("Exit", canvas, menu.OpenExitScreen);
		Btn("ChangeName", canvas, menu.ChangeName);

		GameObject settingsScreen = Obj("SettingsScreen", canvas, false);
		GDK_GameSettings settings = settingsScreen.AddComponent<GDK_GameSettings>();
		settings.MusicSlider = Obj("MusicSlider", settingsScreen.transform).AddComponent<Slider>();
		// The slider values are discarded; the settings methods take no argument.
		settings.MusicSlider.onValueChanged.AddListener(v => settings.SetMusicVolume());
		settings.SFXSlider = Obj("SFXSlider", settingsScreen.transform).AddComponent<Slider>();
		settings.SFXSlider.onValueChanged.AddListener(v => settings.SetSFXVolume());
		Btn("SaveSettings", settingsScreen.transform, settings.SaveSettings);
		Btn("DiscardSettings", settingsScreen.transform, settings.DiscardSettings);
		Btn("CloseSettings", settingsScreen.transform, menu.CloseSettingsScreen);
		Set(menu, "SettingsScreen", settingsScreen);

		GameObject exitScreen = Obj("ExitScreen", canvas, false);
		Txt("Message", exitScreen.transform, "Do you want to exit?");
		Btn("ExitYes", exitScreen.transform, menu.ExitGame);
		Btn("ExitNo", exitScreen.transform, menu.CloseExitScreen);
		Set(menu, "ExitScreen", exitScreen);

		// The name dialog starts inactive, with a field and a button for SetPlayerName.
		GameObject nameDialog = Obj("NameDialog", canvas, false);
		Txt("Message", nameDialog.transform, "Enter your name");
		Set(menu, "playerInputField", Obj("NameField", nameDialog.transform).AddComponent<InputField>());
		Btn("SetName", nameDialog.transform, menu.SetPlayerName);
		Set(menu, "nameDialog", nameDialog);

		GameObject invalidNameDialog = Obj("InvalidNameDialog", canvas, false);
		Txt("Message", invalidNameDialog.transform, "Please enter a valid name");
		// Closes itself; nothing else reads it.
		Btn("InvalidNameOk", invalidNameDialog.transform, () => invalidNameDialog.SetActive(false));
		Set(menu, "invalidNameDialog", invalidNameDialog);
	}

	public static void LevelSelection()
	{
		GDK_LevelSelection selection = Obj("LevelSelection").AddComponent<GDK_LevelSelection>();
		Set(selection, "PreviousScene", Scenes.MainMenu);
		Set(selection, "NextScene", Scenes.PlayerSelection);
		// This scene skips the loading screen on its way to player selection.
		Set(selection, "EnableLoadingScreen", false);
		Set(selection, "EnableLevelInfo", true);
		Transform canvas = Obj("Canvas").transform;
		GameObject levels = Obj("LevelsPanel", canvas);
		// Made out of order: the script sorts the buttons by name.
		foreach (string level in new[] { "3", "1", "5", "2", "4" })
			Btn(level, levels.transform);
		Set(selection, "LevelsPanel", levels);
		GameObject highlight = Obj("HighlightState", canvas);
		// HighlightState is given a RectTransform.
		highlight.AddComponent<RectTransform>();
		Set(selection, "HighlightState", highlight);
		GameObject info = Obj("InfoPanel", canvas);
		Set(selection, "InfoPanel", info);
		Set(selection, "InfoText", Txt("InfoText", info.transform));
		// Five entries, one for each level button above.
		Set(selection, "LevelInfo", new[]
		{
			"Jump from the plane and land in the town.",
			"Clear the warehouse of enemies.",
			"Hold the bridge until time runs out.",
			"Find the supply drops.",
			"Survive the final battle."
		});
		Btn("Next", canvas, selection.NextButton);
		Btn("Back", canvas, selection.BackButton);
	}

	public static void PlayerSelection()
	{
		GDK_PlayerSelection selection = Obj("PlayerSelection").AddComponent<GDK_PlayerSelection>();
		Set(selection, "PreviousScene", Scenes.LevelSelection);
		Set(selection, "NextScene", Scenes.GamePlay);
		Set(selection, "EnableLoadingScreen", true);
		Transform models = Obj("Players").transform;
		Set(selection, "Players", new[]
		{
			Player("RANGER", models, "", new[] { 60, 50, 70 }, ItemPurchaseTypes.None, 0),
			Player("SNIPER", models, "Complete level 1 to unlock the sniper.", new[] { 90, 40, 50 }, ItemPurchaseTypes.LevelBased, 2),
			Player("COMMANDO", models, "Watch a video to unlock the commando.", new[] { 70, 90, 60 }, ItemPurchaseTypes.VirtualItem, 0)
		});

		Transform canvas = Obj("Canvas").transform;
		GameObject info = Obj("PlayerInfo", canvas);
		GDK_PlayerSelection.Selection_UI ui = new GDK_PlayerSelection.Selection_UI
		{
			PlayerName = Txt("PlayerName", canvas),
			PlayerInfoObject = info,
			PlayerInfoText = Txt("PlayerInfoText", info.transform),
			AtrributeFillBars = new[] { Img("Power", canvas), Img("Armor", canvas), Img("Speed", canvas) },
			PlayLevel = Btn("PlayLevel", canvas, selection.NextButton),
			NextPlayer = Btn("NextPlayer", canvas, selection.SelectNext),
			PreviousPlayer = Btn("PreviousPlayer", canvas, selection.SelectPrevious)
		};
		Set(selection, "SelectionUI", ui);
		Set(selection, "watchVideo", Btn("WatchVideo", canvas, selection.ShowRewardedVideo).gameObject);
		Btn("Back", canvas, selection.BackButton);

		PUN_ConnectionManager connection = Obj("PUN_ConnectionManager").AddComponent<PUN_ConnectionManager>();
		GameObject status = Obj("ConnectionStatus", canvas);
		connection.ConnectionStatus = status;
		connection.ConnectionStatusAnim = status.AddComponent<Animator>();
		connection.ConnectionStatusIcon = Img("StatusIcon", status.transform);
		connection.ConnectionStatusText = Txt("StatusText", status.transform);
		// Three status sprites, named "Working", "Failed" and "Complete".
		connection.StatusIcons = new[] { Spr("Working"), Spr("Failed"), Spr("Complete") };
		Btn("Abort", status.transform, connection.AbortConnection);
	}

	static GDK_PlayerSelection.PlayerAttributes Player(string name, Transform models, string info, int[] attributes, ItemPurchaseTypes purchase, int levelRequired)
	{
		// The model object keeps the first letter and lowercases the rest: "SNIPER" becomes
		// "Sniper" under Players.
		return new GDK_PlayerSelection.PlayerAttributes
		{
			PlayerName = name,
			PlayerObject = Obj(name.Substring(0, 1) + name.Substring(1).ToLowerInvariant(), models),
			PlayerInfo = info,
			Attributes = attributes,
			PurchaseType = purchase,
			LevelRequired = levelRequired
		};
	}

	public static void LoadingScreen()
	{
		GDK_LoadingScreen loading = Obj("LoadingScreen").AddComponent<GDK_LoadingScreen>();
		// The loading bar is an Image under the scene's own Canvas.
		Set(loading, "LoadingBar", Img("LoadingBar", Obj("Canvas").transform));
	}
}
