// The start and the menus: splash, main menu, settings, level and player selection, the loading
// screen and the save (jobs 1-8, 10, 12-15 and 36), then the rules those screens rest on.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	#region Helpers

	internal static string TextOf(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	internal static bool Interactable(string name)
	{
		return GameObject.Find(name).GetComponent<Button>().interactable;
	}

	internal static string Scene()
	{
		return SceneManager.GetActiveScene().name;
	}

	static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); }
	}

	/// <summary>What the save file holds now (null without one).</summary>
	internal static SaveData Saved()
	{
		return File.Exists(SavePath) ? JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath)) : null;
	}

	/// <summary>Writes progress as an earlier session would have saved it.</summary>
	internal static void SaveBeforeStart(SaveData data)
	{
		SaveData.Instance = data;
		GDK_SaveLoad.SaveProgress();
	}

	internal static float Mixer(string parameter)
	{
		AudioMixer mixer = (AudioMixer)typeof(GDK_SFXController).GetField("SoundMixer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GDK_SFXController.Instance);
		mixer.GetFloat(parameter, out float volume);
		return volume;
	}

	/// <summary>Loads a scene directly, as when a job starts mid-game, and runs its first frames.</summary>
	internal static string Load(string scene)
	{
		SceneManager.LoadScene(scene);
		return Run("wait 0.1");
	}

	/// <summary>Answers the next request on the proxy's port with this body, as an error page would come back.</summary>
	static TcpListener ServeReply(string body)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, AdStatusPort);
		listener.Start();
		Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.Latin1);
				int length = 0;
				for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(line.Substring(15));
				reader.ReadBlock(new char[length], 0, length);
				stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
			}
		});
		return listener;
	}

	/// <summary>Quits and starts the game again on the same save folder, up to the main menu.</summary>
	void Restart()
	{
		Boot();
		StartGame();
	}

	#endregion

	#region Jobs

	// Splash with the ad-status record: sound, server flags, then the main menu.
	[Fact]
	public void Splash_TakesServerFlagsAndFadesToMainMenu()
	{
		TcpListener server = StartAdStatusServer();
		try
		{
			StartGame(1);
			Assert.Equal("SplashScreen", Scene());
			Assert.Contains("SFXAudioSource playing GameSplash", Run("show"));
			Run("wait 4");
			Assert.Equal("MainMenu", Scene());
			Assert.True(GDKSettings.IsAdvertisementsEnabled());
			Assert.True(GDKSettings.IsCrossPromoEnabled());
		}
		finally
		{
			server.Stop();
		}
	}

	// Player name dialog, invalid name, saved uppercased, ChangeName.
	[Fact]
	public void PlayerName_AskedValidatedAndSaved()
	{
		StartGame();
		Assert.True(Shown("NameDialog"));

		Run("click SetName");
		Assert.True(Shown("InvalidNameDialog"));
		Assert.Null(Saved());

		Run("click InvalidNameOk");
		Run("set NameField maverick");
		Run("click SetName");
		Assert.False(Shown("NameDialog"));
		Assert.Equal("maverick", TextOf("PlayerName"));
		Assert.Equal("MAVERICK", Saved().PlayerName);

		Run("click ChangeName");
		Assert.True(Shown("NameDialog"));
	}

	// PlayGame goes through the loading screen to level selection in career mode.
	[Fact]
	public void CareerStart_ReachesLevelSelection()
	{
		StartGame();
		// Back from an earlier multiplayer session.
		GameManager.Instance.CareerMode = false;
		GameManager.Instance.MultiplayerMode = true;
		Run("click Play");
		Run("wait 1");
		Assert.Equal("LoadingScreen", Scene());
		Run("wait 5");
		Assert.Equal("LevelSelection", Scene());
		Assert.True(GameManager.Instance.CareerMode);
		Assert.False(GameManager.Instance.MultiplayerMode);
	}

	// SurvivalMode goes to player selection with level 2, career and multiplayer off.
	[Fact]
	public void SurvivalStart_ReachesPlayerSelection()
	{
		StartGame();
		GameManager.Instance.MultiplayerMode = true;
		Run("click Survival");
		Run("wait 6");
		Assert.Equal("PlayerSelection", Scene());
		Assert.Equal(2, GameManager.Instance.CurrentLevel);
		Assert.False(GameManager.Instance.CareerMode);
		Assert.False(GameManager.Instance.MultiplayerMode);
	}

	// MultiplayerMode goes to player selection with multiplayer on.
	[Fact]
	public void MultiplayerStart_ReachesPlayerSelection()
	{
		StartGame();
		Run("click Multiplayer");
		Run("wait 6");
		Assert.Equal("PlayerSelection", Scene());
		Assert.True(GameManager.Instance.MultiplayerMode);
		Assert.False(GameManager.Instance.CareerMode);
	}

	// Volume sliders: live mixer, saved across a restart, discard puts back the saved ones.
	[Fact]
	public void Settings_VolumesSavedAndDiscarded()
	{
		StartGame();
		Run("click Settings");
		Slider music = GameObject.Find("MusicSlider").GetComponent<Slider>();
		Assert.Equal(1f, music.value);
		Run("set MusicSlider 0.3");
		Assert.Equal(0.3f, Mixer("MusicVolume"));
		Run("click SaveSettings");
		Assert.False(Shown("SettingsScreen"));

		Restart();
		Assert.Equal(0.3f, Mixer("MusicVolume"));
		Run("click Settings");
		Assert.Equal(0.3f, GameObject.Find("MusicSlider").GetComponent<Slider>().value);
		Run("set SFXSlider 0.5");
		Assert.Equal(0.5f, Mixer("SFXVolume"));
		Run("click DiscardSettings");
		Assert.Equal(1f, Mixer("SFXVolume"));
		Run("click Settings");
		Assert.Equal(1f, GameObject.Find("SFXSlider").GetComponent<Slider>().value);
	}

	// The exit screen opens and closes, the back key opens it, ExitGame quits.
	[Fact]
	public void Exit_ScreenBackKeyAndQuit()
	{
		StartGame();
		Run("click Exit");
		Assert.True(Shown("ExitScreen"));
		Run("click ExitNo");
		Assert.False(Shown("ExitScreen"));
		Run("key Escape");
		Assert.True(Shown("ExitScreen"));
		Assert.False(Application.quitRequested);
		Run("click ExitYes");
		Assert.True(Application.quitRequested);
	}

	// The social-page and more-games links open the settings' URLs; Rate asks for a review.
	[Fact]
	public void Links_OpenUrlsAndAskForReview()
	{
		StartGame();
		Assert.Contains("OpenURL https://www.example.com/facebook-page", Run("click FBPage"));
		Assert.Contains("OpenURL https://www.example.org/more-games", Run("click MoreGames"));
		Assert.Contains("RateMyApp:", Run("click Rate"));
	}

	// Reset deletes the progress and brings the defaults back.
	[Fact]
	public void ResetGame_DeletesProgress()
	{
		SaveBeforeStart(new SaveData { Level = 3, Coins = 500, PlayerName = "ACE", RemoveAds = true });
		StartGame();
		Assert.Equal("ACE", TextOf("PlayerName"));

		Run("click Reset");
		Assert.Null(Saved());
		Assert.Equal(1, SaveData.Instance.Level);
		Assert.Equal(0, SaveData.Instance.Coins);
		Assert.False(SaveData.Instance.RemoveAds);

		Restart();
		Assert.True(Shown("NameDialog"));
	}

	// Level buttons in name order, unlocked up to the saved level, selection, Next and Back.
	[Fact]
	public void LevelSelection_SelectsUnlockedLevels()
	{
		SaveBeforeStart(new SaveData { Level = 2, PlayerName = "ACE" });
		StartGame();
		Load("LevelSelection");

		GameObject highlight = GameObject.Find("HighlightState");
		Assert.Equal("2", highlight.transform.parent.name);
		Assert.Equal("Clear the warehouse of enemies.", TextOf("InfoText"));
		Assert.True(Interactable("1"));
		Assert.False(Interactable("3"));
		Assert.False(GameObject.Find("5").transform.GetChild(0).gameObject.activeSelf);

		Run("click 1");
		Assert.Equal(1, GameManager.Instance.CurrentLevel);
		Assert.Equal("1", highlight.transform.parent.name);
		Assert.Equal("Jump from the plane and land in the town.", TextOf("InfoText"));

		Run("click Next");
		Run("wait 1.2");
		Assert.Equal("PlayerSelection", Scene());

		Load("LevelSelection");
		Run("click Back");
		Run("wait 1.2");
		Assert.Equal("MainMenu", Scene());
	}

	// Browsing players with their bars and names; locked ones show their info and disable Play.
	[Fact]
	public void PlayerSelection_BrowsesAndStartsWithPlayer()
	{
		StartGame();
		GameManager.Instance.CurrentPlayer = 3;
		Load("PlayerSelection");
		Assert.Equal("RANGER", TextOf("PlayerName"));
		Assert.Equal(0.6f, GameObject.Find("Power").GetComponent<Image>().fillAmount);
		Assert.True(Interactable("PlayLevel"));
		Assert.False(Interactable("PreviousPlayer"));

		Run("click NextPlayer");
		Assert.Equal("SNIPER", TextOf("PlayerName"));
		Assert.Equal(0.9f, GameObject.Find("Power").GetComponent<Image>().fillAmount);
		Assert.Equal("Complete level 1 to unlock the sniper.", TextOf("PlayerInfoText"));
		Assert.False(Interactable("PlayLevel"));

		Run("click NextPlayer");
		Assert.Equal("COMMANDO", TextOf("PlayerName"));
		Assert.True(Shown("PlayerInfo"));
		Assert.False(Interactable("NextPlayer"));

		Run("click PreviousPlayer");
		Run("click PreviousPlayer");
		Assert.False(Shown("PlayerInfo"));
		Run("click PlayLevel");
		Run("wait 1");
		Assert.Equal("LoadingScreen", Scene());
		Assert.Equal(1, GameManager.Instance.CurrentPlayer);
		Assert.Equal(Scenes.GamePlay, GameManager.Instance.NextSceneToLoad);
	}

	// A completed rewarded video unlocks the shown player, saves it and enables Play.
	[Fact]
	public void RewardedVideo_UnlocksPlayer()
	{
		StartGame();
		Load("PlayerSelection");
		Run("click NextPlayer");
		Run("click NextPlayer");
		Assert.True(Interactable("WatchVideo"));
		Assert.False(Interactable("PlayLevel"));

		Run("click WatchVideo");
		Run("wait 0.1");
		Assert.False(Shown("WatchVideo"));
		Assert.True(Interactable("PlayLevel"));
		Assert.Equal(new[] { true, false, true }, Saved().Players);

		// The level-based sniper unlocked by a video stays unlocked when shown again.
		Run("click PreviousPlayer");
		Run("click WatchVideo");
		Run("wait 0.1");
		Run("click NextPlayer");
		Run("click PreviousPlayer");
		Assert.True(Interactable("PlayLevel"));
	}

	// The loading screen fills its bar, shows the native ad and crossfades to gameplay music.
	[Fact]
	public void LoadingScreen_LoadsGameWithNativeAdAndMusic()
	{
		StartGame();
		GDKSettings.SetCrossPromoEnabled(true);
		GameManager.Instance.NextSceneToLoad = Scenes.GamePlay;
		Assert.Contains("RavenAds native shown", Load("LoadingScreen"));
		Run("wait 1");
		float fill = GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount;
		Assert.InRange(fill, 0.1f, 0.9f);
		Assert.Equal("LoadingScreen", Scene());

		Run("wait 5");
		Assert.Equal("GamePlay", Scene());
		Assert.Contains("BGAudioSource playing GamePlayMusic volume 0.8", Run("show"));
	}

	// Progress saved in one session is there after a restart.
	[Fact]
	public void SaveData_SurvivesRestart()
	{
		StartGame();
		Run("set NameField maverick");
		Run("click SetName");
		SaveData.Instance.Level = 3;
		GDK_SaveLoad.SaveProgress();

		Restart();
		Assert.False(Shown("NameDialog"));
		Assert.Equal("MAVERICK", TextOf("PlayerName"));
		Assert.Equal(3, SaveData.Instance.Level);
	}

	#endregion

	#region Rules

	[Theory]
	[InlineData("records", "Error: No record found for specified bundle ID:Invalid")]
	[InlineData("none", "Error: **** Fetch Failed.")]
	[InlineData("page", "Error: Unreadable ad status reply:<html>Down for maintenance</html>")]
	public void Splash_NoRecordFailedFetchOrBadReply_KeepsDefaultsAndLogs(string answer, string error)
	{
		TcpListener server = answer == "records" ? StartAdStatusServer() : answer == "page" ? ServeReply("<html>Down for maintenance</html>") : null;
		try
		{
			Application.identifier = "com.example.unrecorded";
			GDKSettings.SetAdvertisementsEnabled(false);
			GDKSettings.SetCrossPromoEnabled(true);
			Assert.Contains(error, StartGame());
			Assert.True(GDKSettings.IsAdvertisementsEnabled());
			Assert.False(GDKSettings.IsCrossPromoEnabled());
			Assert.Equal("MainMenu", Scene());
		}
		finally
		{
			server?.Stop();
		}
	}

	[Fact]
	public void LevelSelection_RavenInterstitialEverySecondVisit()
	{
		StartGame();
		for (int visit = 1; visit <= 4; visit++)
			Assert.Equal(visit % 2 == 0, Load("LevelSelection").Contains("RavenAds interstitial shown"));

		// Visit 6 would show one; with ads removed it does not.
		Load("LevelSelection");
		SaveData.Instance.RemoveAds = true;
		Assert.DoesNotContain("RavenAds interstitial shown", Load("LevelSelection"));
	}

	[Fact]
	public void LevelSelection_WithoutLevelInfo_StillSelects()
	{
		SaveBeforeStart(new SaveData { Level = 2, PlayerName = "ACE" });
		StartGame();
		SceneManager.Register("LevelSelection", () =>
		{
			MenuScenes.LevelSelection();
			SceneKit.Set(Find<GDK_LevelSelection>(), "EnableLevelInfo", false);
			SceneKit.Set(Find<GDK_LevelSelection>(), "LevelInfo", new string[0]);
		});
		Load("LevelSelection");
		Assert.Equal("2", GameObject.Find("HighlightState").transform.parent.name);
		Assert.False(Shown("InfoPanel"));
	}

	[Theory]
	[InlineData(1, "1", "2")]
	[InlineData(5, "3", "4")]
	public void LevelSelection_UnlocksUpToSavedAndPlayableLevels(int savedLevel, string selected, string firstLocked)
	{
		SaveBeforeStart(new SaveData { Level = savedLevel, PlayerName = "ACE" });
		StartGame();
		Load("LevelSelection");
		Assert.Equal(selected, GameObject.Find("HighlightState").transform.parent.name);
		Assert.False(Interactable(firstLocked));
		Assert.Contains("not interactable", Run("click " + firstLocked));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void PlayerSelection_LevelBasedPlayerNeedsSavedLevel(int savedLevel, bool playable)
	{
		SaveBeforeStart(new SaveData { Level = savedLevel, PlayerName = "ACE" });
		StartGame();
		Load("PlayerSelection");
		Run("click NextPlayer");
		Assert.Equal(playable, Interactable("PlayLevel"));
		Assert.Equal(!playable, Shown("PlayerInfo"));
	}

	[Theory]
	[InlineData(true, "LevelSelection")]
	[InlineData(false, "MainMenu")]
	public void PlayerSelection_BackReturnsByMode(bool career, string previous)
	{
		StartGame();
		GameManager.Instance.CareerMode = career;
		Load("PlayerSelection");
		Run("click Back");
		Run("wait 1.2");
		Assert.Equal(previous, Scene());
	}

	[Fact]
	public void PlayerSelection_NextInMultiplayerConnects()
	{
		StartGame();
		GameManager.Instance.MultiplayerMode = true;
		Load("PlayerSelection");
		Run("click PlayLevel");
		Assert.Equal("CONNECTING TO SERVER...PLEASE WAIT", TextOf("StatusText"));
		Run("wait 1");
		Assert.Equal("PlayerSelection", Scene());
	}

	[Fact]
	public void LoadingScreen_MenuSceneWithoutCrossPromo_NoNativeAdNoCrossfade()
	{
		StartGame();
		GameManager.Instance.NextSceneToLoad = Scenes.LevelSelection;
		Assert.DoesNotContain("RavenAds native", Load("LoadingScreen"));
		Run("wait 6");
		Assert.Equal("LevelSelection", Scene());
		Assert.Contains("BGAudioSource playing MenusMusic", Run("show"));
	}

	#endregion
}
