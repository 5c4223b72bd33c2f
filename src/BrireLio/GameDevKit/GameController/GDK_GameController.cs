namespace BrireLio.GameDevKit.GameController
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    #if SIRENIX_UTILITIES && LEANTWEEN
        using Sirenix.OdinInspector;
    #endif

    using SceneManager = UnityEngine.SceneManagement.SceneManager;

	/// <summary>
	/// Attach this script to the GameController prefab. It's
	/// the main controller script.
	/// </summary>
	public class GDK_GameController : MonoBehaviour
	{
        #region VARIABLES

        #region Game
        #if SIRENIX_UTILITIES && LEANTWEEN
            [VerticalGroup("GameController", PaddingTop = 5)]
            [BoxGroup("GameController/Scene Settings", showLabel:true, centerLabel:false)]
            [SerializeField]
        #endif
        Scenes PreviousScene;

        #if SIRENIX_UTILITIES && LEANTWEEN
            [BoxGroup("GameController/Scene Settings")]
            [SerializeField]
        #endif
        Scenes NextScene;

        #if SIRENIX_UTILITIES && LEANTWEEN
            [BoxGroup("GameController/Scene Settings")]
            [SerializeField]
        #endif
        bool EnableLoadingScreen;

        bool EnableAd;

        int SequenceID;

        int currentLevel;
        int currentPlayer;

        int minutes;
        int seconds;
		
		string currentTime;

        int Rewardamount;
        int ObjectiveMarkerCount;

        GameObject MainPlayer;
        #endregion Game

        #region Scene
        Scenes CurrentScene;
        bool StartLoadNextScene;
        float FadeDuration = 0.5f;
        int PlayableLevels = 10;
        #endregion Scene

        #region UI
        #if SIRENIX_UTILITIES && LEANTWEEN
            [VerticalGroup("UI", PaddingTop = 5)]
			[FoldoutGroup("UI/UI Panels")]
            [IndentAttribute(1)]
            [SerializeField]
        #endif
        GamePlayUI Interface;
        
        [SerializeField]
        private GameObject jumpBtn, planeStuff, tPSHUD;

        [SerializeField]
        private CanvasGroup tPSControls, minimap;

        private Text aliveTxt;
        private Text killsText; 
        private int enemyCounter, playerKills;

        [SerializeField]
        private GameObject waitSecondsDialog, survivalLevel;

        int reward;
        float TimePerct;
        #endregion UI

        #region Player
        #if SIRENIX_UTILITIES && LEANTWEEN
            [VerticalGroup("Player", PaddingTop = 5)]
            [FoldoutGroup("Player/Player Settings")]
            [SerializeField]
        #endif
        bool DeactivateOnStart;

        #if SIRENIX_UTILITIES && LEANTWEEN
            [FoldoutGroup("Player/Player Settings")]
            [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ShowPaging = true, NumberOfItemsPerPage = 20)]
        #endif
        [SerializeField]
        public PlayerAttributes[] Players;
        #endregion Player

        #region Levels
        #if SIRENIX_UTILITIES && LEANTWEEN
            [VerticalGroup("Level", PaddingTop = 5)]
            [FoldoutGroup("Level/Level Information")]
            [Tooltip("Enable this option to show a briefing screen before the level starts.")]
            [BoxGroup("Level/Level Information/Brief", showLabel:false, centerLabel:false)]
        #endif
        [SerializeField]
        bool EnableBriefing;

        #if SIRENIX_UTILITIES && LEANTWEEN
            [FoldoutGroup("Level/Level Information")]
            [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetLevelName", ShowPaging = true, NumberOfItemsPerPage = 20)]
        #endif
        [SerializeField]
        LevelData[] Levels;
        #endregion Levels

        #region Game Over State
        #if SIRENIX_UTILITIES && LEANTWEEN
			[VerticalGroup("Failure", PaddingTop = 5)]
			[FoldoutGroup("Failure/Failure States")]
        #endif
        public bool EnableReason;

        #if SIRENIX_UTILITIES && LEANTWEEN
            [FoldoutGroup("Failure/Failure States")]
			[Tooltip("Gameover information is optional. This will not appear if un-checked.")]
			[ShowIf("EnableReason", value:true)]
        #endif
        public GameOverReason[] Reasons; 
        #endregion Game Over State

        #region SceneChange Delay ControllAbles
        #if SIRENIX_UTILITIES && LEANTWEEN
            [VerticalGroup("Delay", PaddingTop = 5)]
            [FoldoutGroup("Delay/Level End Delay")]
        #endif
		public float GameWinDelay;

        #if SIRENIX_UTILITIES && LEANTWEEN
            [FoldoutGroup("Delay/Level End Delay")]
        #endif
		public float GameLooseDelay;
		#endregion SceneChange Delay ControllAbles

		#region Debug Settings
		#if SIRENIX_UTILITIES && LEANTWEEN
            [VerticalGroup("Debug", PaddingTop = 5)]
			[FoldoutGroup("Debug/Debug Information")]
			[Title("Level Info")]
			[CustomValueDrawer("TotalLevels")]
		#endif
		[SerializeField]
		int StartLevel;
		
		#if SIRENIX_UTILITIES && LEANTWEEN
			[FoldoutGroup("Debug/Debug Information")]
			[Title("Player Info")]
		#endif
		[SerializeField]
		bool DebugStartPlayer;
		
		#if SIRENIX_UTILITIES && LEANTWEEN
			[FoldoutGroup("Debug/Debug Information")]
			[CustomValueDrawer("TotalPlayers")]
			[ShowIf("DebugStartPlayer")]
		#endif
		[SerializeField]
		int StartPlayer;
		
		#if SIRENIX_UTILITIES && LEANTWEEN
			[FoldoutGroup("Debug/Debug Information")]
			[Title("Timer Info")]

			[FoldoutGroup("Debug/Debug Information")]
			[InlineButton("IncreaseTime")]
			[DisableInEditorMode]
        #endif
        [SerializeField]
		int LevelTime;
		
		#if SIRENIX_UTILITIES && LEANTWEEN
			[FoldoutGroup("Debug/Debug Information")]
			[Title("Objectives Info")]
			
			[ReadOnly]
		#endif
		[SerializeField]
		int TotalObjectives;

		#if SIRENIX_UTILITIES && LEANTWEEN
			[FoldoutGroup("Debug/Debug Information")]
			[ReadOnly]
		#endif
		[SerializeField]
        int CompletedObjectives;

		#if SIRENIX_UTILITIES && LEANTWEEN
			[FoldoutGroup("Debug/Debug Information")]
			[ReadOnly]
		#endif
		[SerializeField]
		int RemainingObjectives; 
		#endregion Debug Settings

		#endregion VARIABLES

		#region Game Utilities
		void IncreaseTime()
		{
			LevelTime+=30;
		}    
        #endregion Game Utilities

        #region Unity Functions
        void Start()
		{
            AdsManager.HideBanner();

            enemyCounter = 0;
            playerKills = 0;

            GameManager.Instance.InitializeGame();
            GameManager.Instance.InitializeGC();
            currentPlayer = GameManager.Instance.CurrentPlayer;

            InitializeScene();
			InitializeLevel();
			InitializePlayers();

			SetupCurrentLevel();
			SpawnPlayers();
			ActivateCurrentLevel();

			AdsManager.GameplayLoadEvent(CurrentScene.ToString(),GameManager.Instance.CurrentLevel);

            if(currentLevel == 1)
            {
                waitSecondsDialog.SetActive(true);
                planeStuff.SetActive(true);
                GameObject.FindObjectOfType<HUDHelpers>().ToggleCanvasGroup(tPSControls, false);
                ToggleMinimap(false);
            }
            else
            {
                tPSHUD.SetActive(true);
                Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject.SetActive(true);
            }

            minimap.GetComponentInChildren<bl_MiniMap>().m_Target = Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject.transform.GetChild(0).gameObject;

            aliveTxt = GameObject.Find("Alive").GetComponentInChildren<Text>();

            killsText = GameObject.Find("Kills").GetComponentInChildren<Text>();

        }
        #endregion Unity Functions

        public void UpdateEnemyCounter(int amount)
        {
            enemyCounter += amount;

            aliveTxt.text = enemyCounter.ToString();

            if (enemyCounter <= 0)
            {
                GameManager.Instance.ObjectiveComplete();
            }
        }

        public void GameOver()
        {
            GameManager.Instance.GameLoose(0);
        }

        public void UpdatePlayerKills(int amount)
        {
            playerKills += amount;

            killsText.text = playerKills.ToString();
        }

        public void JumpBtnActive()
        {
            jumpBtn.SetActive(true);
        }

        public void ToggleMinimap(bool state)
        {
            if (state)
                minimap.alpha = 1f;
            else
                minimap.alpha = 0;

            minimap.interactable = state;
            minimap.blocksRaycasts = state;
        }

        /// <summary>
        /// Initializes the scene.
        /// </summary>
        void InitializeScene()
        {
            Time.timeScale = 1;

            GameManager.Instance.CurrentGameState = GameState.None;

            CurrentScene = Scenes.GamePlay;
            
            PlayableLevels = GDKSettings.GetPlayableLevels();
            FadeDuration = GDKSettings.GetFadeDuration();

            SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
            
            EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
            
            AudioListener.pause = false;
            Interface.PauseScreen.SetActive(false);
            Interface.LevelBrief.SetActive(false);
            Interface.LevelFailed.SetActive(false);
            Interface.LevelComplete.SetActive(false);
            Interface.GameComplete.SetActive(false);
            Interface.RewardsPanel.SetActive(false);
            Interface.GameTimer.SetActive(false);
            Interface.ReasonPanel.SetActive(false);
        }

	    void InitializeLevel()
        {
            if (Levels.Length>0)
            {
                for (int i = 0; i < Levels.Length; i++)
                {
                    Levels[i].LevelObject.SetActive(false);
                }

                switch (GameManager.Instance.SessionStartScene)
                {
                    case Scenes.SplashScreen:
                    case Scenes.LoadingScreen:
                    case Scenes.MainMenu:
                    case Scenes.LevelSelection:
                        currentLevel = GameManager.Instance.CurrentLevel;
                        
                        if (DebugStartPlayer)
                            currentPlayer = StartPlayer;
                        else
                            currentPlayer = Levels[currentLevel-1].PrimaryPlayer.PlayerIndex;
                        break;

                    case Scenes.PlayerSelection:
                        currentLevel = GameManager.Instance.CurrentLevel;
                        currentPlayer = GameManager.Instance.CurrentPlayer;
                        break;

                    case Scenes.GamePlay:
                        currentLevel = StartLevel;
                        if (DebugStartPlayer)
                        {
                            currentPlayer = StartPlayer;
                            GameManager.Instance.CurrentPlayer = currentPlayer;
                        }
                        else
                            currentPlayer= GameManager.Instance.CurrentPlayer;
                        break;
                }
                
                StartLevel = currentLevel;
                StartPlayer = currentPlayer;
            }
            else
                Debug.LogError("You have not defined any levels in the editor!");
        }

        void InitializePlayers()
        {
            if (Players.Length>0)
            {
                for (int i = 0; i < Players.Length; i++)
                {
                    if (DeactivateOnStart)
                    {
                        Players[i].PlayerObject.SetActive(false);
                    }

                    Players[i].PlayerControls.alpha = 0;
                    Players[i].PlayerControls.interactable = false;
                    Players[i].PlayerControls.blocksRaycasts = false;
                }
            }
            else if (Players.Length==0)
                Debug.LogError("No Players have been assigned in the inspector !");
        }

        void SpawnPlayers()
        {
            if (Players.Length>0 && Players.Length>=currentPlayer)
            {
                currentPlayer = GameManager.Instance.CurrentPlayer;

                if (Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex>=0 && Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex<Players.Length)
                {
                    SetObjectPosition(Players[currentPlayer - 1].PlayerObject, Levels[currentLevel - 1].PrimaryPlayer.SpawnPoint);

                    SwitchPlayer(currentPlayer, true);
                }
                if (Levels[currentLevel - 1].EnableSecondaryPlayers)
                {
                    if (Levels[currentLevel-1].SecondaryPlayers.Length>0)
                    {
                        for (int i = 0; i < Levels[currentLevel - 1].SecondaryPlayers.Length; i++)
                        {
                            if (Levels[currentLevel-1].SecondaryPlayers[i].PlayerIndex != Levels[currentLevel - 1].PrimaryPlayer.PlayerIndex)
                            {
                                if (Levels[currentLevel-1].SecondaryPlayers[i].PlayerIndex>=0 && Levels[currentLevel-1].SecondaryPlayers[i].PlayerIndex<Players.Length)
                                {
                                    SetObjectPosition(Players[Levels[currentLevel-1].SecondaryPlayers[i].PlayerIndex].PlayerObject, Levels[currentLevel-1].SecondaryPlayers[i].SpawnPoint);
                                }
                                else
                                    Debug.LogError("Player at Index->" + Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex + " has not been assigned in the inspector !");
                            }
                            else
                                Debug.LogError("Secondary player at Index->" + Levels[currentLevel - 1].SecondaryPlayers[i].PlayerIndex + " already specified as primary !");
                        }
                    }
                    else
                        Debug.LogWarning("You have not specified any secondary players for Level->" + currentLevel);
                }
            }
            else if (Players.Length<=currentPlayer && Players.Length!=0)
                Debug.LogError("Player->" + currentPlayer + " has not been assigned in the inspector !");
        }

        /// <summary>
        /// Switch from one player to another using the index value
        /// provided as parameter.
        /// </summary>
        /// <param name="PlayerIndex"> Index provided for the player to get.</param>
        public void SwitchPlayer(int PlayerIndex, bool DisableCurrentPlayer = false)
        {
            if (PlayerIndex > Players.Length)
            {
                Debug.LogError("Player at index-> " + PlayerIndex + " does not exist !");
                return;
            }
            else
            {
                if (MainPlayer != null)
                {
                    DeactivatePlayer(currentPlayer, DisableCurrentPlayer);
                }

                currentPlayer = PlayerIndex;

                SwitchControls();

                ActivatePlayer(currentPlayer - 1);
            }
        }
        
        void ActivatePlayer(int PlayerIndex)
        {
            MainPlayer = Players[PlayerIndex].PlayerObject;
        }

        void DeactivatePlayer(int PlayerIndex, bool Disable)
        {
            if (Disable)
            {
                MainPlayer.SetActive(false);
            }
        }

        void SwitchControls()
        {
            for (int i = 0; i < Players.Length; i++)
            {
                Players[i].PlayerControls.alpha = 0;
                Players[i].PlayerControls.interactable = false;
                Players[i].PlayerControls.blocksRaycasts = false;
            }

            Players[currentPlayer-1].PlayerControls.alpha = 1;
            Players[currentPlayer-1].PlayerControls.interactable = true;
            Players[currentPlayer-1].PlayerControls.blocksRaycasts = true;
		}

        void SetupCurrentLevel()
        {
            if (Levels[currentLevel-1].Objectives.Length>0)
            {
                for (int i = 0; i < Levels[currentLevel-1].Objectives.Length; i++)
                {
                    if (Levels[currentLevel-1].Objectives[i].ObjectiveMarker != null)
                        Levels[currentLevel-1].Objectives[i].ObjectiveMarker.SetActive(false);

                    if (Levels[currentLevel-1].Objectives[i].Instruction == string.Empty)
                        Debug.LogWarning("Please write insctruction for Level->" + currentLevel + " Objective->" + (i + 1) + " in the inspector !");
                }
            }
            else if (Levels[currentLevel - 1].Objectives.Length == 0)
                Debug.LogError("No Objectives have been defined in the inspector !");

            if (Levels[currentLevel-1].Items.Length>0)
            {
                for (int i = 0; i < Levels[currentLevel-1].Items.Length; i++)
                {
                    SetObjectPosition(Levels[currentLevel-1].Items[i].Item, Levels[currentLevel-1].Items[i].SpawnPoint);
                }
            }
            
            if (Levels[currentLevel-1].EnableRewards)
            {
                if (Levels[currentLevel-1].LevelRewards.Length==0)
                    Debug.LogError("No Rewards have been defined in the inspector !");
            }
        }

        void SetObjectPosition(GameObject Object, Transform Position)
        {
            Object.transform.position = Position.position;
            Object.transform.rotation = Position.rotation;
        }

        void ActivateCurrentLevel()
        {
            if (GameManager.Instance.CareerMode)
            {
                for (int i = 0; i < Levels.Length; i++)
                {
                    if (i==currentLevel-1)
                    {
                        Levels[i].LevelObject.SetActive(true);
                    }
                    else
                        Destroy(Levels[i].LevelObject);

                    Destroy(Levels[i].PrimaryPlayer.SpawnPoint.transform.parent.gameObject);
                }
            }
            else
            {
                survivalLevel.SetActive(true);
            }

            TotalObjectives = Levels[currentLevel - 1].Objectives.Length;
            RemainingObjectives = TotalObjectives;
            CompletedObjectives = 0;

            GameManager.Instance.Objectives = TotalObjectives;

            LevelTime = (Levels[currentLevel - 1].Minutes * 60) + Levels[currentLevel - 1].Seconds;
            if (Levels[currentLevel - 1].EnableTimer)
            {
                Interface.GameTimer.SetActive(true);

                minutes = Levels[currentLevel - 1].Minutes;
                seconds = Levels[currentLevel - 1].Seconds;

                currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);

                Interface.TimerText.text = currentTime;
				InvokeRepeating("GameTimer", 0.0f, 1.0f);
            }
            else
            {
                Interface.GameTimer.SetActive(false);
            }

            if (Levels[currentLevel - 1].Objectives.Length > 0)
            {
                ActivateObjective();
            }
		}
		
		void ActivateObjective()
		{
			if (ObjectiveMarkerCount == 0)
			{
				if (Levels[currentLevel-1].Objectives[ObjectiveMarkerCount].ObjectiveMarker != null)
					Levels[currentLevel-1].Objectives[ObjectiveMarkerCount].ObjectiveMarker.SetActive(true);
				
				ObjectiveInstruction();
			}
			else if (ObjectiveMarkerCount == Levels[currentLevel-1].Objectives.Length)
			{
				if (Levels[currentLevel-1].Objectives[ObjectiveMarkerCount-1].ObjectiveMarker != null)
					Levels[currentLevel-1].Objectives[ObjectiveMarkerCount-1].ObjectiveMarker.SetActive(false);
			}
			else
			{
				if (Levels[currentLevel-1].Objectives[ObjectiveMarkerCount-1].ObjectiveMarker != null)
					Levels[currentLevel-1].Objectives[ObjectiveMarkerCount-1].ObjectiveMarker.SetActive(false);
				if (Levels[currentLevel-1].Objectives[ObjectiveMarkerCount].ObjectiveMarker != null)
					Levels[currentLevel-1].Objectives[ObjectiveMarkerCount].ObjectiveMarker.SetActive(true);
				
				ObjectiveInstruction();
			}
		}

		void ObjectiveInstruction()
		{
            Interface.ObjectiveText.text = Levels[currentLevel-1].Objectives[ObjectiveMarkerCount].Instruction;
			ObjectiveMarkerCount++;
            if (EnableBriefing && CompletedObjectives == 0)
            {
                Interface.BriefingText.text = (Levels[currentLevel - 1].LevelBrief);
                Interface.LevelBrief.SetActive(true);
                Time.timeScale = 0.00001f;
                GameManager.Instance.CurrentGameState = GameState.GamePaused;
            }
		}
		
		void GameTimer()
		{
			if (!GameManager.Instance.CurrentGameState.Equals(GameState.GamePaused)
			   || !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
            {
				if (LevelTime>=0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose) && GameManager.Instance.Objectives>0)
				{	
					LevelTime--;
				}
				
				minutes = LevelTime / 60;
				seconds = LevelTime % 60;
				
				currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);
				Interface.TimerText.text = currentTime;

                if (LevelTime <= 15 && LevelTime>0)
                {

                    Interface.TimerText.color = Color.red;

                    if (GameManager.Instance.IsSFXControllerAvailable())
                    {
                        GDK_SFXController.Instance.PlaySingleSFX(SoundType.CountDown);
                    }
                }
                else if (LevelTime == 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose) && GameManager.Instance.Objectives > 0)
                {
                    GameManager.Instance.GameLoose(0);
                }
            }
		}

		public void CheckLevelStatus(int ReasonIndex)
		{
			if (CompletedObjectives != TotalObjectives && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
			{
				if (Levels[currentLevel-1].Objectives[CompletedObjectives].OnObjectiveComplete != null)
					Levels[currentLevel-1].Objectives[CompletedObjectives].OnObjectiveComplete.Invoke();
				
				CompletedObjectives++;
            }

			if (GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
			{
                if (EnableReason)
                {
                    SetGameOverReason(ReasonIndex);
                }

                if (GameManager.Instance.IsSFXControllerAvailable())
                {
                    GDK_SFXController.Instance.StopMusicLoop();
                    GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelFailed);
                }

                StartCoroutine(LevelStatusVerified());
			}
			else if (GameManager.Instance.Objectives>0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
			{
				RemainingObjectives = GameManager.Instance.Objectives;

                if (Levels[currentLevel - 1].Objectives.Length != 0)
                {
                    ActivateObjective();
                }else
                    Debug.LogWarning("No Objectives have been defined in the inspector !");
			}
			else if (GameManager.Instance.Objectives==0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
			{
				RemainingObjectives = GameManager.Instance.Objectives;
								
				if (Levels[currentLevel-1].Objectives.Length!=0)
                {
                    ActivateObjective();
                }else
                    Debug.LogWarning("No Objectives have been defined in the inspector !");

				if (Levels[currentLevel-1].EnableRewards)
                {
                    GiveRewards();
                }

                if (GameManager.Instance.IsSFXControllerAvailable())
                {
                    GDK_SFXController.Instance.StopMusicLoop();
                    GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelComplete);
                }

                StartCoroutine(LevelStatusVerified());
            }
		}

		IEnumerator LevelStatusVerified()
		{
            CancelInvoke();
            if (GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
            {
                yield return new WaitForSeconds(GameLooseDelay);
                
                Interface.LevelFailed.SetActive(true);
                AdsManager.LevelFailedEvent(currentLevel);
            }
            else
            {
                UpdateLevel();

                yield return new WaitForSeconds(GameWinDelay);
                if (currentLevel == PlayableLevels)
                {
                    Interface.GameComplete.SetActive(true);
                }
                else
                {
                    Interface.LevelComplete.SetActive(true);
                }
                AdsManager.LevelCompletedEvent(currentLevel);
            }

            if (Levels[currentLevel - 1].EnableRewards)
            {
                Interface.RewardsPanel.SetActive(true);
            }
            else
            {
                Interface.RewardsPanel.SetActive(false);
            }

            yield return new WaitForSeconds(0.5f);

            Time.timeScale = 0.001f;

            ShowAds(SequenceID);
        }

		void GiveRewards()
		{
			if (Levels[currentLevel-1].LevelRewards.Length>0)
			{
				for (int i = 0; i < Levels[currentLevel-1].LevelRewards.Length; i++)
				{
					Rewardamount = CalculateRewardAmount(i);
					Interface.RewardsText[i].text = Rewardamount.ToString();

					Debug.Log("Reward # " + i + "-> " + Rewardamount + " " + Levels[currentLevel-1].LevelRewards[i].RewardType.ToString());
				}
			}
			else
				Debug.LogError("No rewards have been defined in the inspector !");
		}
		
		int CalculateRewardAmount(int index)
		{
            TimePerct = ((float)LevelTime / ((Levels[currentLevel - 1].Minutes * 60) + Levels[currentLevel - 1].Seconds)) * 100;
            reward = 0;
            for (int i = 0; i < Levels[currentLevel-1].LevelRewards[index].RewardConditions.Length; i++)
			{
				if ((int)TimePerct >= Levels[currentLevel-1].LevelRewards[index].RewardConditions[i].MinMaxTime.x &&
				    (int)TimePerct <= Levels[currentLevel-1].LevelRewards[index].RewardConditions[i].MinMaxTime.y)
				{
					reward = Levels[currentLevel-1].LevelRewards[index].RewardConditions[i].RewardAmount;
				}
			}
			return reward;
		}

        void SetGameOverReason(int reasonIndex)
        {
            if (Reasons.Length > 0 && reasonIndex < Reasons.Length)
            {
                Interface.ReasonIcon.sprite = Reasons[reasonIndex].Icon;
                Interface.ReasonText.text = Reasons[reasonIndex].Reason;
                Interface.ReasonPanel.SetActive(true);
            }
            else
                Debug.LogError("Game over reason for index " + reasonIndex + " does not exist !");
        }
		
		void UpdateLevel()
		{
			if (currentLevel == SaveData.Instance.Level)
			{
				SaveData.Instance.Level++;
				GDK_SaveLoad.SaveProgress();
			}
        }

        /// <summary>
        /// Open the settings screen and set the game state to Settings.
        /// </summary>
        public void OpenSettings()
        {
            ButtonPressedSFX();
			GameManager.Instance.CurrentGameState = GameState.GamePaused;
            Interface.SettingsScreen.SetActive(true);
			
			if (GameManager.Instance.IsSFXControllerAvailable())
			{
				GDK_SFXController.Instance.PauseMusicLoop();
			}
			
			Time.timeScale = 0.00001f;
		}

        public void CloseSettings()
        {
            Time.timeScale = 1;
            ButtonPressedSFX();
            GameManager.Instance.CurrentGameState = GameState.GameResumed;
            if (GameManager.Instance.IsSFXControllerAvailable())
			{
                GDK_SFXController.Instance.ResumMusicLoop();
			}
            Interface.SettingsScreen.SetActive(false);
        }

        /// <summary>
        /// Show or hide the pause screen.
        /// </summary>
        public void PauseGame()
		{
			AudioListener.pause = true;
            //Enable ADVERTISEMENT for pause.
            ButtonPressedSFX();
            ShowAds(SequenceID);
            
			GameManager.Instance.CurrentGameState = GameState.GamePaused;
            Interface.PauseScreen.SetActive(true);
			
			if (GameManager.Instance.IsSFXControllerAvailable())
			{
				GDK_SFXController.Instance.PauseMusicLoop();
			}
            
			Time.timeScale = 0.00001f;
        }

        /// <summary>
        /// Resume the current level.
        /// </summary>
        public void ResumeGame()
		{
            AdsManager.HideBanner();
            
			AudioListener.pause = false;
			Time.timeScale = 1;
            ButtonPressedSFX();
            
			GameManager.Instance.CurrentGameState = GameState.GameResumed;
			
			if (GameManager.Instance.IsSFXControllerAvailable())
			{
				GDK_SFXController.Instance.ResumMusicLoop();
			}
            Interface.PauseScreen.SetActive(false);
        }

        /// <summary>
        /// Hide level brief and start the game.
        /// </summary>
        public void HideLevelBrief()
		{
			Time.timeScale = 1;
			
            ButtonPressedSFX();

			GameManager.Instance.CurrentGameState = GameState.GameResumed;
            Interface.LevelBrief.SetActive(false);
        }

        /// <summary>
        /// Reload current level 
        /// </summary>
        public void LoadCurrentLevel()
        {
            if (!StartLoadNextScene)
            {
                StopAllCoroutines();

                Time.timeScale = 1;

                ButtonPressedSFX();

                StartLoadNextScene = true;

                if (EnableLoadingScreen)
                {
                    GameManager.Instance.NextSceneToLoad = CurrentScene;

                    Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                }
                else
                {
                    Fader.Instance.FadeIn(FadeDuration).LoadLevel(SceneManager.GetActiveScene().name).FadeOut(FadeDuration);
                }
            }
        }

        /// <summary>
        /// Load next level or main menu if the player has played all the levels.
        /// </summary>
        public void LoadNextLevel()
        {
            if (!StartLoadNextScene)
            {
                StopAllCoroutines();

                Time.timeScale = 1;
                
                ButtonPressedSFX();

                StartLoadNextScene = true;

                GameManager.Instance.SessionStartScene = Scenes.LoadingScreen;

                if (currentLevel != PlayableLevels)
                {
                    GameManager.Instance.CurrentLevel++;
                    if (EnableLoadingScreen)
                    {
                        GameManager.Instance.NextSceneToLoad = NextScene;

                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                    }
                    else
                    {
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
                    }
                }
                else
                {
                    if (EnableLoadingScreen)
                    {
                        GameManager.Instance.NextSceneToLoad = PreviousScene;

                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                    }
                    else
                    {
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
                    }
                }
            }
        }

        /// <summary>
        /// Go back to player selection screen or level selection screen depending on the game mode.
        /// </summary>
        public void LoadPreviousLevel()
        {
            if (!StartLoadNextScene)
            {
                StopAllCoroutines();

                Time.timeScale = 1;

                ButtonPressedSFX();

                StartLoadNextScene = true;

                if (EnableLoadingScreen)
                {
                    if (!GameManager.Instance.MultiplayerMode)
                    {
                        GameManager.Instance.NextSceneToLoad = PreviousScene;
                    }
                    else
                    {
                        GameManager.Instance.NextSceneToLoad = Scenes.PlayerSelection;
                    }
                    Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                }
                else
                {
                    if (!GameManager.Instance.MultiplayerMode)
                    {
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
                    }
                    else
                    {
                        Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.PlayerSelection.ToString()).FadeOut(FadeDuration);
                    }
                }
            }
        }

        void ButtonPressedSFX()
        {
            if (GameManager.Instance.IsSFXControllerAvailable())
            {
                GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
            }
        }

        void ShowAds(int id)
        {
            if (EnableAd)
            {
                AdsManager.ShowAdvertisement(id, CurrentScene.ToString());
                AdsManager.ShowBanner();
            }
        }
	}
}
