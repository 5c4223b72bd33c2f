// Career and survival gameplay (jobs 16 to 27): the GamePlay scene entered as the player selection
// hands it over, driven through the host's commands, read from the scene and the save.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds on GameTest's fresh boot, then climbs a chain of setup helpers: Load sets the
/// session on GameManager and builds GamePlay, Play lets it start, Begin closes the briefing and
/// Land adds the level-1 jump and landing. Game time moves only through the host's "wait" commands
/// and PlayerLoop.Frame, so the waits in each test set what has happened. Results are read from the
/// scene through Label, Alpha, Effect, Shown and Bodies, and from the save file through SavedLevel.
/// Survival tests kill enemies with KillEnemies, which destroys each body and reports its death to
/// the manager.
/// </summary>
public class GameplayTests : GameTest
{
	/// <summary>The menus' part (splash, managers), then GamePlay built as player selection leaves it; not yet started.</summary>
	static void Load(int level, int player = 1, bool career = true)
	{
		// StartGame runs 5 s of game time up to the main menu, so GameManager.Instance exists
		// before the session fields below are written to it.
		StartGame();
		GameManager gm = GameManager.Instance;
		// With PlayerSelection as the session start, GamePlay honours CurrentLevel;
		// SessionStartedInGamePlay_PlaysTheScenesStartLevel shows that without it the scene plays
		// Level-1 whatever CurrentLevel says.
		gm.SessionStartScene = Scenes.PlayerSelection;
		gm.CurrentLevel = level;
		gm.CurrentPlayer = player;
		gm.CareerMode = career;
		gm.MultiplayerMode = false;
		SceneManager.LoadScene("GamePlay");
		// One frame builds the scene without starting the level, so a test can inspect it before
		// the 0.1 s wait that Play adds.
		PlayerLoop.Frame();
	}

	/// <summary>The level started, its briefing still shown.</summary>
	static void Play(int level, int player = 1, bool career = true)
	{
		Load(level, player, career);
		// The level starts paused with its briefing up (GamePaused), until StartButton is clicked.
		Run("wait 0.1");
	}

	/// <summary>The level started and its briefing closed.</summary>
	static void Begin(int level, int player = 1, bool career = true)
	{
		Play(level, player, career);
		// Closing the briefing resumes the game: GameResumed and a time scale of 1.
		Run("click StartButton");
	}

	/// <summary>Level 1: out of the plane and down on the ground.</summary>
	static void Land()
	{
		Begin(1);
		// The ForceJump trigger jumps without the jump button, and the 1 s wait lets the fall run
		// before ground contact is sent.
		Run("send ForceJump OnTriggerEnter Plane");
		Run("wait 1");
		Run("send ParachutePlayer OnCollisionEnter Ground");
		PlayerLoop.Frame();
	}

	/// <summary>Levels 2 and 3: the sentry, then both guards.</summary>
	static void ClearCamp()
	{
		// Order matters: the sentry is the first objective and the guards the second, so killing a
		// guard first would not advance it.
		Run("call Sentry/GameOverTrap.EnemyDead");
		Run("call Guard-1/GameOverTrap.EnemyDead");
		Run("call Guard-2/GameOverTrap.EnemyDead");
	}

	static string Label(string name)
	{
		// Reads the first Text under the object, so a panel or button name works too; a name that
		// Find does not return makes this throw.
		return GameObject.Find(name).GetComponentInChildren<Text>().text;
	}

	static float Alpha(string name)
	{
		// Control panels are hidden by alpha 0 rather than deactivated, so Shown cannot tell them
		// apart (Controls-RANGER is found with alpha 0).
		return GameObject.Find(name).GetComponent<CanvasGroup>().alpha;
	}

	static string Effect()
	{
		// The clip assigned to the effects source is the last effect started, whether or not it is
		// still playing.
		return GameObject.Find("SFXAudioSource").GetComponent<AudioSource>().clip.name;
	}

	static int SavedLevel()
	{
		// A fresh SaveData replaces the in-memory one before loading, so the result is what the
		// file holds and not a Level a test set in memory; this also throws away unsaved progress.
		SaveData.Instance = new SaveData();
		GDK_SaveLoad.LoadProgress();
		return SaveData.Instance.Level;
	}

	// The level and player from the session start, placed with controls, level, objectives, timer, briefing, minimap.
	[Fact]
	public void LevelStart_PlacesTheChosenPlayerInTheChosenLevel()
	{
		// Player 2 is the SNIPER, and Level-1 is looked up before the level starts.
		Load(2, 2);
		GameObject otherLevel = GameObject.Find("Level-1");
		Run("wait 0.1");

		GameObject sniper = GameObject.Find("SNIPER");
		Assert.Equal(new Vector3(0, 0, 20), sniper.transform.position);
		Assert.False(Shown("RANGER") || Shown("COMMANDO"));
		Assert.Equal(1, Alpha("Controls-SNIPER"));
		Assert.Equal(0, Alpha("Controls-RANGER"));
		Assert.True(Shown("Level-2") && Shown("TPSHUD"));
		Assert.True(otherLevel == null && !Shown("Level-3") && !Shown("PlaneStuff"));
		Assert.Equal("Take out the sentry", Label("ObjectiveText"));
		Assert.True(Shown("Marker-1") && !Shown("Marker-2"));
		Assert.Equal("01:59", Label("TimerText"));
		Assert.Equal("Take out the sentry, then the guards of camp 2.", Label("BriefingText"));
		// The open briefing keeps the game paused.
		Assert.Equal(GameState.GamePaused, GameManager.Instance.CurrentGameState);
		// The minimap follows the player's first child, not its root.
		Assert.Same(sniper.transform.GetChild(0).gameObject, Find<bl_MiniMap>().m_Target);
	}

	[Fact]
	public void LevelOneStartsInThePlaneWithoutControlsOrMinimap()
	{
		Play(1);
		Assert.True(Shown("WaitDialog") && Shown("Plane") && Shown("JumpText"));
		Assert.False(Shown("RANGER") || Shown("TPSHUD"));
		Assert.Equal(0, Alpha("TPSControls"));
		Assert.Equal(0, Alpha("Minimap"));
		Assert.Equal("04:59", Label("TimerText"));
	}

	[Fact]
	public void SessionStartedInGamePlay_PlaysTheScenesStartLevel()
	{
		// No StartGame and no SessionStartScene: GamePlay is the session's first scene, so it
		// plays Level-1 and ignores CurrentLevel = 2.
		GameManager.Instance.CurrentLevel = 2;
		SceneManager.LoadScene("GamePlay");
		Run("wait 0.1");
		Assert.True(Shown("Level-1") && !Shown("Level-2"));
	}

	// Each objective runs its event and shows the next; the last completes the level.
	[Fact]
	public void Objectives_CompleteTheLevelWithRewardsSaveSoundAndAds()
	{
		Begin(2);
		// Setting the saved level in memory to the level being played is what lets its completion
		// raise the save to 3.
		SaveData.Instance.Level = 2;
		Run("call Sentry/GameOverTrap.EnemyDead");
		Assert.Equal("Eliminate the guards", Label("ObjectiveText"));
		Assert.Equal("2", Label("Alive"));
		Assert.True(Shown("Marker-2") && !Shown("Marker-1"));

		Run("call Guard-1/GameOverTrap.EnemyDead");
		Run("call Guard-2/GameOverTrap.EnemyDead");
		// The completion sound starts at the last kill; the panels only appear within the next 2
		// s.
		Assert.Equal("LevelComplete", Effect());
		string printed = Run("wait 2");
		Assert.True(Shown("LevelComplete") && Shown("RewardsPanel") && !Shown("GameComplete"));
		Assert.Equal("200", Label("CoinReward"));
		// The ad shown with the completion panels is seen only through this printed line.
		Assert.Contains("Sequence ID : 1 | Scene : GamePlay", printed);
		Assert.Equal(3, SavedLevel());
	}

	/// <summary>
	/// Row one finishes level 3 with the save at 3, giving GameComplete and a save of 4; row two
	/// replays level 2 with the save at 3, giving LevelComplete and leaving the save at 3.
	/// </summary>
	[Theory]
	[InlineData(3, 3, "GameComplete", 4)]
	[InlineData(2, 3, "LevelComplete", 3)]
	public void LevelEnd_LastLevelCompletesTheGame_ReplayKeepsTheSave(int level, int saved, string panel, int savedAfter)
	{
		Begin(level);
		SaveData.Instance.Level = saved;
		// Written to the file first, so that SavedLevel reads back the level set just above.
		GDK_SaveLoad.SaveProgress();
		ClearCamp();
		Run("wait 2");
		Assert.True(Shown(panel));
		Assert.Equal(savedAfter, SavedLevel());
	}

	[Fact]
	public void Rewards_ShrinkWithTheTimeTaken()
	{
		Begin(2);
		// After 90 s the reward is 50 coins instead of the 200 paid for a quick clear.
		Run("wait 90");
		ClearCamp();
		Run("wait 2");
		Assert.Equal("50", Label("CoinReward"));
	}

	// A trap ends the level: reason, failed panel, sound.
	[Fact]
	public void Failure_TrapShowsReasonAndFailedPanel()
	{
		Land();
		Run("send Trap OnTriggerEnter RANGER");
		Assert.Equal("Mission failed: you walked into a trap.", Label("ReasonText"));
		Assert.Equal("Trap", GameObject.Find("ReasonIcon").GetComponent<Image>().sprite.name);
		Assert.Equal("LevelFailed", Effect());
		// The failed panel is held back: it is absent at once and shown after 1.1 s.
		Assert.False(Shown("LevelFailed"));
		Run("wait 1.1");
		Assert.True(Shown("LevelFailed") && !Shown("LevelComplete"));
	}

	[Fact]
	public void Failure_EndsTheLevelOnce()
	{
		Land();
		Run("send Trap OnTriggerEnter RANGER");
		// A second GameOver only logs and leaves the first reason in place.
		Assert.Contains("Game loose is being called multiple times", Run("call GDK_GameController.GameOver"));
		Assert.Equal("Mission failed: you walked into a trap.", Label("ReasonText"));
	}

	// The timer counts down, turns red with the countdown sound from 15 s, and loses at 0.
	[Fact]
	public void Timer_CountsDownThenLoses()
	{
		Begin(2);
		Text timer = GameObject.Find("TimerText").GetComponent<Text>();
		// Traced: 01:59 at start, 01:58 after 1 s, 00:16 after 102 s more (not red), then 00:15
		// (red, CountDown), then 00:00 after 15 s.
		Run("wait 1");
		Assert.Equal("01:58", timer.text);
		Run("wait 102");
		Assert.Equal("00:16", timer.text);
		Assert.NotEqual(Color.red, timer.color);
		Run("wait 1");
		Assert.Equal("00:15", timer.text);
		Assert.Equal(Color.red, timer.color);
		Assert.Equal("CountDown", Effect());
		Run("wait 15");
		Assert.Equal("00:00", timer.text);
		Assert.Equal("Mission failed: time is up.", Label("ReasonText"));
		Run("wait 1.1");
		Assert.True(Shown("LevelFailed"));
	}

	// Pause, settings, resume and the briefing set state, time scale and music.
	[Fact]
	public void PauseSettingsResumeAndBriefing()
	{
		Play(2);
		AudioSource music = GameObject.Find("BGAudioSource").GetComponent<AudioSource>();
		Run("click StartButton");
		Assert.True(!Shown("LevelBrief") && Time.timeScale == 1);
		Assert.Equal(GameState.GameResumed, GameManager.Instance.CurrentGameState);

		Run("click PauseButton");
		// Pausing drops the time scale below 0.001 rather than asserting exactly 0, pauses the
		// listener and stops the music.
		Assert.True(Shown("PauseScreen") && Time.timeScale < 0.001f && AudioListener.pause && !music.isPlaying);
		Assert.Equal(GameState.GamePaused, GameManager.Instance.CurrentGameState);
		Run("click SettingsButton");
		Assert.True(Shown("SettingsScreen") && Time.timeScale < 0.001f);
		// Saving settings resumes play directly, not back to the pause screen.
		Run("click SaveButton");
		Assert.True(!Shown("SettingsScreen") && Time.timeScale == 1 && music.isPlaying);
		Assert.Equal(GameState.GameResumed, GameManager.Instance.CurrentGameState);

		Run("click PauseButton");
		Run("click ResumeButton");
		Assert.True(!Shown("PauseScreen") && Time.timeScale == 1 && !AudioListener.pause && music.isPlaying);
		Assert.Equal(GameState.GameResumed, GameManager.Instance.CurrentGameState);
	}

	// After a won level, Next goes on to the next level (once, however often it is tapped).
	[Fact]
	public void AfterALevel_NextLoadsTheNextLevel()
	{
		Begin(2);
		ClearCamp();
		Run("wait 2");
		Run("click NextButton");
		// The second tap must not start a second load; the level still ends at 3.
		Run("click NextButton");
		Run("wait 5");
		Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
		Assert.Equal(3, GameManager.Instance.CurrentLevel);
		Assert.True(Shown("Level-3"));
	}

	/// <summary>
	/// From level 3 Next goes to LevelSelection; Previous returns to LevelSelection in career or
	/// PlayerSelection in multiplayer; Current reloads GamePlay with Level-2.
	/// </summary>
	[Theory]
	[InlineData(3, false, "LoadNextLevel", "LevelSelection")]
	[InlineData(2, false, "LoadPreviousLevel", "LevelSelection")]
	[InlineData(2, true, "LoadPreviousLevel", "PlayerSelection")]
	[InlineData(2, false, "LoadCurrentLevel", "GamePlay")]
	public void AfterALevel_GoesWhereTheModeSays(int level, bool multiplayer, string method, string scene)
	{
		Play(level);
		GameManager.Instance.MultiplayerMode = multiplayer;
		Run("call GDK_GameController." + method);
		Run("wait 5");
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.Equal(scene == "GamePlay", Shown("Level-2"));
	}

	// The counters show enemies alive and kills; no enemies left completes the objective.
	[Fact]
	public void Counters_ShowAliveAndKills()
	{
		Begin(2);
		Run("call GDK_GameController.UpdatePlayerKills 2");
		Assert.Equal("2", Label("Kills"));
		Run("call GDK_GameController.UpdateEnemyCounter 2");
		Assert.Equal("2", Label("Alive"));
		Assert.Equal("Take out the sentry", Label("ObjectiveText"));
		// The counter reaching 0 completes the sentry objective with no enemy killed, and the next
		// objective shows its own count of 3.
		Run("call GDK_GameController.UpdateEnemyCounter -2");
		Assert.Equal("Eliminate the guards", Label("ObjectiveText"));
		Assert.Equal("3", Label("Alive"));
	}

	// The plane trigger offers the jump, the jump button jumps, the stick steers, landing starts the ground game.
	[Fact]
	public void PlaneAndParachute_JumpSteerAndLand()
	{
		Begin(1);
		Run("send JumpZone OnTriggerEnter Plane");
		Assert.True(!Shown("JumpText") && Shown("JumpButton"));
		Run("click JumpButton");
		Assert.True(Shown("Parachute") && !Shown("JumpButton") && !Shown("Plane") && !Shown("Instruction-1"));
		Transform jumper = GameObject.Find("Jumper-RANGER").transform;
		// Traced with hor at 1: starting from (0, 295, -200), after 1 s y is about 285 and x is
		// between 1 and 1.5.
		Assert.Equal(new Vector3(0, 295, -200), jumper.position);
		Run("axis hor 1");
		Run("wait 1");
		Assert.InRange(jumper.position.y, 284.5f, 285.5f);
		Assert.InRange(jumper.position.x, 1, 1.5f);
		Assert.Equal(1, Alpha("ParachuteControls"));
		// The turn stick turns the parachute in place.
		Run("axis hor 0");
		Run("axis horT 1");
		Transform parachute = GameObject.Find("ParachutePlayer").transform;
		Vector3 start = parachute.position;
		Quaternion heading = parachute.rotation;
		Run("wait 0.5");
		// The turn stick only rotates: x and z stay within 0.01 while the heading changes.
		Assert.InRange(parachute.position.x, start.x - 0.01f, start.x + 0.01f);
		Assert.InRange(parachute.position.z, start.z - 0.01f, start.z + 0.01f);
		Assert.NotEqual(heading.y, parachute.rotation.y);

		Run("send ParachutePlayer OnCollisionEnter Ground");
		// The ground player appears where the jumper landed.
		Assert.Equal(jumper.position, GameObject.Find("RANGER").transform.position);
		Assert.True(!Shown("Parachute") && Shown("TPSHUD"));
		Assert.Equal(0, Alpha("ParachuteControls"));
		Assert.Equal(1, Alpha("TPSControls"));
		Assert.Equal(1, Alpha("Minimap"));
		Assert.True(GameObject.Find("Level-1").GetComponent<GameTutorial>().enabled);
	}

	[Fact]
	public void Parachute_ForceJumpFiresOnce_LandsOnlyOnGroundLayers()
	{
		Begin(1);
		Run("send ForceJump OnTriggerEnter Plane");
		Assert.True(Shown("Parachute") && !Shown("ForceJump"));
		GameObject ground = GameObject.Find("Ground");
		// Layer 4 is not ground, so contact is ignored; layer 19 lands.
		ground.layer = 4;
		Run("send ParachutePlayer OnCollisionEnter Ground");
		Assert.True(Shown("Parachute") && !Shown("RANGER"));
		ground.layer = 19;
		Run("send ParachutePlayer OnCollisionEnter Ground");
		Assert.True(!Shown("Parachute") && Shown("RANGER"));
	}

	// The HUD's toggles and the first tip on level 1.
	[Fact]
	public void HudHelpers_ToggleWeaponAimInventoryAndTip()
	{
		Land();
		Run("click WeaponButton");
		Assert.False(Shown("NextWeaponButton"));
		Run("click WeaponButton");
		Assert.True(Shown("NextWeaponButton"));
		Run("click AimButton");
		Assert.True(GameObject.Find("Shooter").GetComponent<vShooterManager>().alwaysAiming);

		Animator inventory = GameObject.Find("Inventory").GetComponent<Animator>();
		Run("click ArrowRight");
		// The arrows swap at once, but the inventory opens only after 0.15 s.
		Assert.True(Shown("ArrowLeft") && !Shown("ArrowRight") && !inventory.GetBool("Open"));
		Run("wait 0.15");
		Assert.True(inventory.GetBool("Open"));
		Run("click ArrowLeft");
		Run("wait 0.15");
		Assert.True(Shown("ArrowRight") && !Shown("ArrowLeft") && !inventory.GetBool("Open"));

		Run("call HUDHelpers.Tutorial");
		Assert.True(Shown("Tip-1"));
		Run("click TipOkButton");
		// The tip shows once; after OK it does not come back.
		Run("call HUDHelpers.Tutorial");
		Assert.False(Shown("Tip-1"));
	}

	[Fact]
	public void HudTip_OnlyOnLevelOne()
	{
		Begin(2);
		Run("call HUDHelpers.Tutorial");
		Assert.False(Shown("Tip-1"));
	}

	// The tutorial's steps one at a time, slowed, with the target lifted; the step after the last completes the objective.
	[Fact]
	public void Tutorial_StepsThenCompletesTheObjective()
	{
		Land();
		Transform stick = GameObject.Find("MoveStick").transform;
		Assert.False(Shown("Instruction-1"));
		// Each instruction appears 1.1 s after the previous step, slows time to 0.5 and moves the
		// move stick under TutorialPanel until its tip is dismissed.
		Run("wait 1.1");
		Assert.True(Shown("Instruction-1") && !Shown("Instruction-2"));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("TutorialPanel", stick.parent.name);

		Run("click NextTip-1");
		Assert.True(!Shown("TutorialPanel") && Time.timeScale == 1);
		Assert.Equal("TPSControls", stick.parent.name);
		Run("wait 1.1");
		Assert.True(Shown("Instruction-2") && !Shown("Instruction-1"));
		Run("click NextTip-2");
		Run("wait 1.1");
		Assert.Equal("Complete the training", Label("ObjectiveText"));
		Run("click NextTip-3");
		Assert.Equal("Eliminate the enemies", Label("ObjectiveText"));
		Assert.Equal("2", Label("Alive"));
	}

	// The hazard zone's three stages of countdown and shrinking, then it stays.
	[Fact]
	public void HazardZone_ThreeStagesThenStays()
	{
		Begin(1);
		Transform zone = GameObject.Find("HazardZone").transform;
		Image banner = GameObject.Find("ZoneLogBG").GetComponent<Image>();
		// Timeline: no banner at 59.5 s; banner and sound by 61 s counting 9 s; shrinking below
		// 300 by 70.5 s; banner cleared at about 241 by 80.5 s, then about 180 and 141 after 80 s
		// each; still off 61 s later.
		Run("wait 59.5");
		Assert.False(banner.enabled);
		Run("wait 1.5");
		Assert.True(banner.enabled && zone.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("IN <color=#bf2424>9 S</color>", Label("ZoneLog"));
		Run("wait 9.5");
		Assert.True(zone.localScale.x < 300);
		Run("wait 10");
		Assert.True(!banner.enabled && Label("ZoneLog") == "");
		Assert.InRange(zone.localScale.x, 241, 242);

		Run("wait 80");
		Assert.InRange(zone.localScale.x, 180, 181);
		Run("wait 80");
		Assert.InRange(zone.localScale.x, 141, 142);
		Run("wait 61");
		Assert.False(banner.enabled);
	}

	// Survival places the player in an area, drops weapons, then sends growing waves capped by the slots.
	[Fact]
	public void Survival_WeaponsThenGrowingWaves()
	{
		Begin(2, 1, false);
		Assert.True(Shown("SurvivalLevel") && !Shown("Collectibles"));
		Assert.Equal("Survive till your last breath.", Label("SurvivalText"));
		// Finds the area the player was placed in by matching RANGER's position; Single throws if
		// none or both match.
		Transform area = new[] { "Area-1", "Area-2" }.Select(GameObject.Find).Single(a => a.transform.position.Equals(GameObject.Find("RANGER").transform.position)).transform;
		Transform[] slots = Enumerable.Range(0, area.childCount).Select(area.GetChild).ToArray();
		Vector3[] gunSlots = slots.Where(t => t.name.StartsWith("GunSlot")).Select(t => t.position).ToArray();
		Vector3[] enemySlots = slots.Where(t => t.name.StartsWith("EnemySlot")).Select(t => t.position).ToArray();

		Run("wait 2");
		Assert.True(Shown("WeaponText"));
		// One weapon per gun slot, compared after sorting both by x so spawn order does not
		// matter.
		Assert.Equal(gunSlots.OrderBy(p => p.x), Bodies("Weapon-1(Clone)").OrderBy(p => p.x));

		int[] waves = new int[3];
		// The first wave is up by 17.5 s; each wave is killed, then 8 s later the next one is
		// counted.
		Run("wait 15.5");
		for (int w = 0; w < waves.Length; w++)
		{
			Vector3[] enemies = Bodies("Enemy-1(Clone)");
			waves[w] = enemies.Length;
			Assert.Equal(enemies.Length, enemies.Distinct().Count());
			Assert.All(enemies, p => Assert.Contains(p, enemySlots));
			KillEnemies();
			// Clearing a wave shows the 7-second notice before the next.
			Assert.Contains("7 seconds", Label("WeaponText"));
			Run("wait 8");
		}
		// The waves grow from 2 to 4 and then stay at 4.
		Assert.Equal(new[] { 2, 4, 4 }, waves);
	}

	[Fact]
	public void Survival_EnemyKilledWhileItsWaveSpawns_WaveStillEnds()
	{
		Begin(2, 1, false);
		// After 7.3 s the second wave is only partly placed; the kill at that point must still let
		// the wave end once the rest are killed 1 s later.
		Run("wait 17.5");
		KillEnemies();
		// The second wave of four: its first enemy is killed while the other three are placed.
		Run("wait 7.3");
		KillEnemies();
		Run("wait 1");
		KillEnemies();
		Assert.True(Shown("WeaponText"));
	}

	/// <summary>Kills the active survival enemies, as their deaths report it.</summary>
	static void KillEnemies()
	{
		// The collider list is taken once before the loop, and each destroyed body gets exactly
		// one EnemyDead call, keeping the manager's count matched.
		foreach (Collider enemy in Object.FindObjectsOfType<Collider>().Where(c => c.name == "Enemy-1(Clone)"))
		{
			Object.Destroy(enemy.gameObject);
			Run("call SurvivalModeManager.EnemyDead");
		}
	}

	static Vector3[] Bodies(string name)
	{
		// Instantiated copies carry the "(Clone)" suffix, which is how spawned weapons and enemies
		// are told from scene objects.
		return Object.FindObjectsOfType<Collider>().Where(c => c.name == name).Select(c => c.transform.position).ToArray();
	}
}
