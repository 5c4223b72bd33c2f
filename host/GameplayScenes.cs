// Builders of the gameplay scenes, as their scene files would hold them: GamePlay (the career levels,
// the survival level, the players, the HUD and GamePlayUI's panels) and MultiplayerGameplay.
using System.Collections.Generic;
using BrireLio.GameDevKit.GameController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The strings given to Set name fields on the components they are set on.
/// </summary>
public static class GameplayScenes
{
	/// <summary>
	/// The order matters: index i gives players[i] and jumpers[i], so the two arrays line up, and
	/// the length drives both loops.
	/// </summary>
	static readonly string[] PlayerNames = { "RANGER", "SNIPER", "COMMANDO" };

	public static void GamePlay()
	{
		// The game controller is made first so the buttons below can bind to its methods.
		// Everything else is handed to it at the end.
		GameObject gcObject = Obj("GameController");
		gcObject.tag = "GameController";
		var gc = gcObject.AddComponent<GDK_GameController>();

		// HUD: HUDHelpers, the controls, counters and the pieces GDK_GameController shows or hides.
		Transform hud = Obj("HUD").transform;
		var helpers = hud.gameObject.AddComponent<HUDHelpers>();
		// A third argument of false creates the object inactive, so the TPS HUD starts hidden.
		GameObject tpsHud = Obj("TPSHUD", hud, false);
		Btn("PauseButton", hud, gc.PauseGame);
		Btn("WeaponButton", tpsHud.transform, helpers.ToggleNextWeapon);
		// Both arrows call ToggleInventoryArrow. The left arrow starts hidden and the right one
		// shows.
		GameObject arrowLeft = Btn("ArrowLeft", tpsHud.transform, helpers.ToggleInventoryArrow).gameObject;
		arrowLeft.SetActive(false);
		// The next-weapon button has no listener of its own; it is only handed to HUDHelpers.
		Set(helpers, "nextWeaponButton", Btn("NextWeaponButton", tpsHud.transform).gameObject);
		Set(helpers, "arrowRight", Btn("ArrowRight", tpsHud.transform, helpers.ToggleInventoryArrow).gameObject);
		Set(helpers, "arrowLeft", arrowLeft);
		Set(helpers, "inventoryAnimator", Obj("Inventory", tpsHud.transform).AddComponent<Animator>());
		GameObject tip1 = Txt("Tip-1", hud, "Tap the arrow to open your inventory.").gameObject;
		tip1.SetActive(false);
		// The lambda captures tip1, so the OK button hides its own tip.
		Btn("TipOkButton", tip1.transform, () => tip1.SetActive(false));
		Set(helpers, "tutorials", new[] { tip1 });

		CanvasGroup tpsControls = Group("TPSControls", hud);
		Img("MoveStick", tpsControls.transform);
		Btn("FireButton", tpsControls.transform);
		Btn("AimButton", tpsControls.transform, helpers.AimingToggle);
		// The parachute controls exist but are invisible at alpha 0. Both control groups go to the
		// parachute controller below.
		CanvasGroup parachuteControls = Group("ParachuteControls", hud);
		parachuteControls.alpha = 0;
		Img("SteerStick", parachuteControls.transform);
		CanvasGroup minimap = Group("Minimap", hud);
		Obj("MiniMap", minimap.transform).AddComponent<bl_MiniMap>();
		Transform alive = Obj("Alive", hud).transform;
		Txt("Text", alive, "0");
		GameObject aliveIcon = Img("AliveIcon", alive).gameObject;
		Txt("Text", Obj("Kills", hud).transform, "0");
		// Starts inactive; its OK button hides it.
		GameObject waitDialog = Obj("WaitDialog", hud, false);
		Txt("Text", waitDialog.transform, "Get ready: the plane is nearing the drop zone.");
		Btn("WaitOkButton", waitDialog.transform, () => waitDialog.SetActive(false));
		// The zone log's background Image starts disabled, and its Text child goes to HazardZone.
		Image zoneBG = Img("ZoneLogBG", hud);
		zoneBG.enabled = false;
		Text zoneLog = Txt("ZoneLog", zoneBG.transform);
		Text survivalText = Txt("SurvivalText", hud);
		GameObject weaponText = Obj("WeaponText", hud, false);
		Txt("Text", weaponText.transform, "Weapons have dropped nearby. Grab one!");

		// The players: child 0 carries the shooter (HUDHelpers and the minimap read it).
		var players = new PlayerAttributes[PlayerNames.Length];
		for (int i = 0; i < players.Length; i++)
		{
			// Each player is tagged "Player", gets a Collider and has its own CanvasGroup of
			// controls under the HUD.
			GameObject player = Obj(PlayerNames[i]);
			player.tag = "Player";
			player.AddComponent<Collider>();
			Obj("Shooter", player.transform).AddComponent<vShooterManager>();
			players[i] = new PlayerAttributes { PlayerObject = player, PlayerControls = Group("Controls-" + PlayerNames[i], hud) };
		}

		// Level-1: the plane, the parachute, the tutorial, a hazard zone, a trap and two guards.
		Transform spawns = Obj("SpawnPoints").transform;
		LevelData level1 = Level(1, spawns, 5, "Jump from the plane, finish your training and clear the island.", "Complete the training", "Eliminate the enemies");
		Transform l1 = level1.LevelObject.transform;
		// Level 1 has no sentry, so the training objective's event passes 2, one for each guard
		// below.
		level1.Objectives[0].OnObjectiveComplete.AddListener(() => gc.UpdateEnemyCounter(2));
		Enemy("Guard-1", l1);
		Enemy("Guard-2", l1);
		Obj("Trap", l1).AddComponent<GameOverTrap>();
		Obj("Ground", l1).AddComponent<Collider>();
		GameObject ammo = Obj("AmmoBox", l1);
		// The ammo box's spawn point is at (3, 0, 4).
		level1.Items = new[] { new LevelData.ItemSpawn { Item = ammo, SpawnPoint = Point("AmmoSpawn", spawns, 3, 0, 4) } };

		GameObject zone = Obj("HazardZone", l1);
		// The hazard zone is a 300-unit cube. Its "danger" field gets an AudioSource playing the
		// clip "Danger".
		zone.transform.localScale = new Vector3(300, 300, 300);
		var hazard = zone.AddComponent<HazardZone>();
		hazard.ZoneLog = zoneLog;
		Set(hazard, "danger", Source(zone, "Danger"));

		Transform panel = Obj("TutorialPanel", hud, false).transform;
		var tutorial = level1.LevelObject.AddComponent<GameTutorial>();
		// The tutorial component is added disabled.
		tutorial.enabled = false;
		var steps = new List<GameTutorial.Tutorial>();
		foreach (string target in new[] { "MoveStick", "FireButton", "AimButton" })
		{
			GameObject tip = Obj("Instruction-" + (steps.Count + 1), l1, false);
			Txt("Text", tip.transform, "This is the " + target + ".");
			Btn("NextTip-" + (steps.Count + 1), tip.transform, () => tip.SetActive(false));
			// QueueID comes from steps.Count + 1 before the add, giving 1, 2, 3. Transform.Find
			// looks only at direct children of TPSControls, where these three controls were made.
			// tip is declared inside the loop, so each NextTip button hides its own instruction.
			steps.Add(new GameTutorial.Tutorial { QueueID = steps.Count + 1, Instruction = tip, TargetObject = tpsControls.transform.Find(target) });
		}
		Set(tutorial, "Instructions", steps);
		Set(tutorial, "InstructionDelay", 1f);
		// InstructionDelay is 1 and TimeScale is 0.5.
		Set(tutorial, "TimeScale", 0.5f);
		Set(tutorial, "TutorialPanel", panel.gameObject);

		// The plane and its triggers, and the parachute jumper (one transform a player).
		GameObject planeStuff = Obj("PlaneStuff", null, false);
		GameObject plane = Obj("Plane", planeStuff.transform);
		plane.tag = "Plane";
		plane.AddComponent<Collider>();
		// Point sets world positions, so the jump position at (0, 295, -200) sits 5 units below
		// the plane's (0, 300, -200).
		plane.transform.position = new Vector3(0, 300, -200);
		Transform jumpPosition = Point("JumpPosition", plane.transform, 0, 295, -200);
		Txt("JumpText", planeStuff.transform, "Wait for the jump zone.");
		Obj("JumpZone", planeStuff.transform).AddComponent<GameOverTrap>();
		// ForceJump is a GameOverTrap that also holds the parachute controller in its pC field.
		var forceJump = Obj("ForceJump", planeStuff.transform).AddComponent<GameOverTrap>();
		GameObject jumper = Obj("ParachutePlayer", Obj("Parachute", planeStuff.transform).transform, false);
		// The jumper starts inactive at the jump position, with a Rigidbody and a Collider.
		jumper.transform.position = jumpPosition.position;
		jumper.AddComponent<Rigidbody>();
		jumper.AddComponent<Collider>();
		var pc = jumper.AddComponent<ParachuteController>();
		var jumpers = new Transform[PlayerNames.Length];
		for (int i = 0; i < jumpers.Length; i++)
			jumpers[i] = Obj("Jumper-" + PlayerNames[i], jumper.transform).transform;
		Set(forceJump, "pC", pc);
		// Starts hidden and calls JumpFromPlane. The controller also receives it through its
		// jumpBtn field.
		GameObject jumpBtn = Btn("JumpButton", hud, pc.JumpFromPlane).gameObject;
		jumpBtn.SetActive(false);
		Set(pc, "jumpPosition", jumpPosition);
		Set(pc, "plane", plane.transform);
		Set(pc, "HUD", tpsHud.transform);
		Set(pc, "jumpBtn", jumpBtn.transform);
		Set(pc, "parachutePlayer", jumpers);
		Set(pc, "parachuteControls", parachuteControls);
		Set(pc, "TPSControls", tpsControls);

		// Levels 2 and 3: the sentry's death takes the enemy counter from 0 to -1, completing the first
		// objective, whose event adds 3 for the two guards of the second.
		var levels = new List<LevelData> { level1 };
		for (int n = 2; n <= 3; n++)
		{
			// Levels 2 and 3 each get 2 minutes, a sentry and two guards.
			LevelData level = Level(n, spawns, 2, "Take out the sentry, then the guards of camp " + n + ".", "Take out the sentry", "Eliminate the guards");
			level.Objectives[0].OnObjectiveComplete.AddListener(() => gc.UpdateEnemyCounter(3));
			Enemy("Sentry", level.LevelObject.transform);
			Enemy("Guard-1", level.LevelObject.transform);
			Enemy("Guard-2", level.LevelObject.transform);
			levels.Add(level);
		}

		// The survival level: two areas, each with five enemy and five weapon slots.
		GameObject survival = Obj("SurvivalLevel", null, false);
		var survivalManager = survival.AddComponent<SurvivalModeManager>();
		var areas = new Transform[2];
		var enemySlots = new ObjectSpawnPoint[areas.Length];
		var gunSlots = new ObjectSpawnPoint[areas.Length];
		for (int a = 0; a < areas.Length; a++)
		{
			// The areas sit at x = 0 and x = 200. Enemy slots go at z = 20 and gun slots at z = 5.
			areas[a] = Point("Area-" + (a + 1), survival.transform, a * 200, 0, 0);
			enemySlots[a] = Slots("EnemySlot-" + (a + 1) + "-", areas[a], 20);
			gunSlots[a] = Slots("GunSlot-" + (a + 1) + "-", areas[a], 5);
		}
		Set(survivalManager, "spawnPoint", areas);
		Set(survivalManager, "enemySpawnPoint", enemySlots);
		Set(survivalManager, "gunsSpawnPoint", gunSlots);
		// Resources.Load with an "as" cast gives null when the asset is absent or not a
		// GameObject, leaving a null entry in the array.
		Set(survivalManager, "weapon", new[] { Resources.Load("Survival/Weapon-1") as GameObject });
		Set(survivalManager, "enemy", new[] { Resources.Load("Survival/Enemy-1") as GameObject });
		Set(survivalManager, "instructionText", survivalText);
		Set(survivalManager, "aliveImage", aliveIcon);
		Set(survivalManager, "weaponTxt", weaponText);
		Set(survivalManager, "careerCollectibles", Obj("Collectibles"));

		// GamePlayUI's panels.
		Transform ui = Obj("UI").transform;
		// GamePlayUI is a plain object, not a component. Its panels start inactive, and their
		// buttons call the game controller.
		var gui = new GamePlayUI();
		gui.GameTimer = Obj("GameTimer", ui);
		gui.TimerText = Txt("TimerText", gui.GameTimer.transform);
		gui.ObjectiveText = Txt("ObjectiveText", ui);
		gui.PauseScreen = Panel("PauseScreen", ui, ("ResumeButton", gc.ResumeGame), ("SettingsButton", gc.OpenSettings), ("RestartButton", gc.LoadCurrentLevel), ("QuitButton", gc.LoadPreviousLevel));
		gui.SettingsScreen = Obj("SettingsScreen", ui, false);
		var settings = gui.SettingsScreen.AddComponent<GDK_GameSettings>();
		settings.MusicSlider = Slide("MusicSlider", gui.SettingsScreen.transform, settings.SetMusicVolume);
		settings.SFXSlider = Slide("SFXSlider", gui.SettingsScreen.transform, settings.SetSFXVolume);
		// Save and Discard each carry two listeners that run in order: the settings action first,
		// then CloseSettings.
		Btn("SaveButton", gui.SettingsScreen.transform, settings.SaveSettings).onClick.AddListener(gc.CloseSettings);
		Btn("DiscardButton", gui.SettingsScreen.transform, settings.DiscardSettings).onClick.AddListener(gc.CloseSettings);
		gui.LevelBrief = Panel("LevelBrief", ui, ("StartButton", gc.HideLevelBrief));
		gui.BriefingText = Txt("BriefingText", gui.LevelBrief.transform);
		gui.LevelFailed = Panel("LevelFailed", ui, ("RetryButton", gc.LoadCurrentLevel), ("FailedMenuButton", gc.LoadPreviousLevel));
		gui.LevelComplete = Panel("LevelComplete", ui, ("NextButton", gc.LoadNextLevel), ("ReplayButton", gc.LoadCurrentLevel), ("CompleteMenuButton", gc.LoadPreviousLevel));
		gui.GameComplete = Panel("GameComplete", ui, ("FinishButton", gc.LoadNextLevel), ("ReplayLastButton", gc.LoadCurrentLevel));
		gui.RewardsPanel = Panel("RewardsPanel", ui);
		gui.RewardsText = new[] { Txt("CoinReward", gui.RewardsPanel.transform) };
		gui.ReasonPanel = Panel("ReasonPanel", ui);
		gui.ReasonIcon = Img("ReasonIcon", gui.ReasonPanel.transform);
		gui.ReasonText = Txt("ReasonText", gui.ReasonPanel.transform);

		Set(gc, "PreviousScene", Scenes.LevelSelection);
		// NextScene is GamePlay itself, so moving on reloads this scene.
		Set(gc, "NextScene", Scenes.GamePlay);
		Set(gc, "EnableLoadingScreen", true);
		Set(gc, "Interface", gui);
		Set(gc, "jumpBtn", jumpBtn);
		Set(gc, "planeStuff", planeStuff);
		Set(gc, "tPSHUD", tpsHud);
		Set(gc, "tPSControls", tpsControls);
		Set(gc, "minimap", minimap);
		Set(gc, "waitSecondsDialog", waitDialog);
		Set(gc, "survivalLevel", survival);
		Set(gc, "DeactivateOnStart", true);
		gc.Players = players;
		Set(gc, "EnableBriefing", true);
		Set(gc, "Levels", levels.ToArray());
		gc.EnableReason = true;
		// Two failure reasons, with icons named "TimeUp" and "Trap".
		gc.Reasons = new[] { Reason("TimeUp", "Mission failed: time is up."), Reason("Trap", "Mission failed: you walked into a trap.") };
		gc.GameWinDelay = 1;
		gc.GameLooseDelay = 1;
		// Play starts at level 1, after a one-second delay on win or loss.
		Set(gc, "StartLevel", 1);
	}

	public static void MultiplayerGameplay()
	{
		// PUN_NetworkManager spawns at one of its children; the stand-in puts other avatars 5 units along x.
		var network = Obj("NetworkManager").AddComponent<PUN_NetworkManager>();
		// The spawn points are at z = 0 and z = 30.
		Point("SpawnPoint-1", network.transform, 0, 0, 0);
		Point("SpawnPoint-2", network.transform, 0, 0, 30);
		Transform hud = Obj("HUD").transform;
		network.TotalPlayers = Txt("TotalPlayers", hud, "0");
		network.GameLog = Txt("GameLog", hud);
		Transform result = Obj("ResultPanel", hud, false).transform;
		// The killer's name goes in ResultPanel/Frame/Header/Killer. ResultPanel starts inactive.
		Set(network, "Killer", Txt("Killer", Obj("Header", Obj("Frame", result).transform).transform));
	}

	static LevelData Level(int n, Transform spawns, int minutes, string brief, params string[] instructions)
	{
		// The level's root object is "Level-n" and its timer runs for the given minutes.
		var level = new LevelData { LevelObject = Obj("Level-" + n), Minutes = minutes, EnableTimer = true, EnableRewards = true, LevelBrief = brief };
		// The player's spawn is at z = 10n, e.g. z = 30 for level 3.
		level.PrimaryPlayer.SpawnPoint = Point("PlayerSpawn-" + n, spawns, 0, 0, 10 * n);
		level.Objectives = new LevelData.Objective[instructions.Length];
		for (int i = 0; i < instructions.Length; i++)
			level.Objectives[i] = new LevelData.Objective { Instruction = instructions[i], ObjectiveMarker = Obj("Marker-" + (i + 1), level.LevelObject.transform) };
		var reward = new LevelData.LevelReward { RewardType = CurrencyTypes.Coin };
		// Three coin tiers on MinMaxTime: 0 to 32 gives 50, 33 to 65 gives 100, and 66 to 100
		// gives 200.
		reward.RewardConditions = new[] { Reward(0, 32, 50), Reward(33, 65, 100), Reward(66, 100, 200) };
		level.LevelRewards = new[] { reward };
		return level;
	}

	static LevelData.RewardCondition Reward(int minPercent, int maxPercent, int amount)
	{
		// x holds the minimum and y the maximum.
		return new LevelData.RewardCondition { MinMaxTime = new Vector2(minPercent, maxPercent), RewardAmount = amount };
	}

	static GameOverReason Reason(string icon, string text)
	{
		// The icon is the sprite that Spr returns for the given name.
		return new GameOverReason { Icon = Spr(icon), Reason = text };
	}

	static void Enemy(string name, Transform parent)
	{
		// Enemies are tagged "Enemy" and carry a Collider and a GameOverTrap.
		GameObject enemy = Obj(name, parent);
		enemy.tag = "Enemy";
		enemy.AddComponent<Collider>();
		enemy.AddComponent<GameOverTrap>();
	}

	static Transform Point(string name, Transform parent, float x, float y, float z)
	{
		Transform t = Obj(name, parent).transform;
		// Sets the world position, not the local one, so a child's coordinates are absolute.
		t.position = new Vector3(x, y, z);
		return t;
	}

	static ObjectSpawnPoint Slots(string name, Transform area, float z)
	{
		// Five slots, each 10 units apart in x starting at the area's world x. The second area's
		// enemy slots land at x = 200 to 240, z = 20.
		var slots = new ObjectSpawnPoint { spawnParam = new Available[5] };
		for (int i = 0; i < slots.spawnParam.Length; i++)
			slots.spawnParam[i] = new Available { spawnPoint = Point(name + (i + 1), area, area.position.x + i * 10, 0, z) };
		return slots;
	}

	static AudioSource Source(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// The clip is the one Clip returns for this name.
		source.clip = Clip(clip);
		return source;
	}

	/// <summary>An inactive panel with its buttons.</summary>
	static GameObject Panel(string name, Transform parent, params (string name, UnityAction onClick)[] buttons)
	{
		// Buttons are created in the order given.
		GameObject panel = Obj(name, parent, false);
		foreach (var button in buttons)
			Btn(button.name, panel.transform, button.onClick);
		return panel;
	}

	static Slider Slide(string name, Transform parent, UnityAction onChange)
	{
		Slider slider = Obj(name, parent).AddComponent<Slider>();
		// The slider's new value is discarded; the callback takes no argument.
		slider.onValueChanged.AddListener(v => onChange());
		return slider;
	}
}
