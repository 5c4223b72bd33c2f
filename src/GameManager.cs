/*
 * Holds session state for one run in a lazily created plain C# singleton: level, objectives, game
 * state and mode flags. It passes level outcomes and player switching on to the scene's
 * GDK_GameController. InitializeGame builds SaveData and loads progress once per run. InitializeGC
 * has to run in a gameplay scene before the objective, loss or player methods, since they all go
 * through GC.
 */
using UnityEngine;
using BrireLio.GameDevKit.GameController;

public class GameManager
{
    #region Variables

    private static GameManager instance = null;

    /// <summary>
    /// Set after the first load, so later InitializeGame calls don't replace the live SaveData with
    /// a reloaded one.
    /// </summary>
    public bool GameInitialized;
    public int CurrentLevel = 1;

    public int CurrentPlayer = 1;
    public int Objectives;

    public int ravenAdcounter = 1;

    #region PlayerVariables

    public bool CareerMode = true;
    public bool MultiplayerMode = false;

    public bool FirstLaunch = true;

    #endregion

    #region Scenes & Gamestates

    public Scenes SessionStartScene = Scenes.GamePlay;
    public Scenes NextSceneToLoad = Scenes.None;

    public GameState CurrentGameState = GameState.None;

    #endregion

    #endregion

    #region Properties

    public GDK_GameController GC;

    /// <summary>
    /// The singleton game manager instance.
    /// </summary>
    /// <value>game manager instance</value>
    public static GameManager Instance
    {
        get
        {
            // Created on first access; nothing clears it, so the instance lasts for the whole run.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    #endregion

    /// <summary>
    /// Private constructor used to create the instance.
    /// </summary>
    private GameManager()
    {
    }

    /// <summary>
    /// Implement data initialization
    /// </summary>
    public void InitializeGame()
    {
        if (!GameInitialized)
        {
            // A default SaveData exists in SaveData.Instance before LoadProgress runs.
            SaveData.Instance = new SaveData();
            GDK_SaveLoad.LoadProgress();
            GameInitialized = true;
        }
    }

    public void InitializeGC()
    {
        // The loaded scene needs an object tagged "GameController" carrying GDK_GameController.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }

    #region Objective Functions
    /// <summary>
    /// Object Tasks
    /// </summary>
    public void ObjectiveComplete()
    {
        // Objectives floors at zero, so the check below always passes and every call reports to
        // GC. Example: 1 becomes 0, then CheckLevelStatus(0); at 0 it stays 0 and still reports.
        if(Objectives > 0)
        {
            Objectives -= 1;
        }
        if(Objectives >= 0)
        {
            GC.CheckLevelStatus(0);
        }
    }

    public void GameLoose(int reasonIndex = 0)
    {
        // The first call records the loss and passes reasonIndex to GC. Later calls only warn
        // until something sets a different state, such as PauseTimer or ResumeTimer.
        if (!instance.CurrentGameState.Equals(GameState.GameLoose)) // if the game loose is not already fired
        {
            instance.CurrentGameState = GameState.GameLoose;
            GC.CheckLevelStatus(reasonIndex);
        }
        else // if the game loose is fired
        {
            Debug.LogWarning("Game loose is being called multiple times !");
        }
    }

    #endregion

    #region Player Functions

    public void SwitchPlayer(int index, bool active)
    {
        GC.SwitchPlayer(index, active);
    }

    #endregion

    #region Timer Functions
    /// <summary>
    /// Pause the level timer
    /// </summary>
    public void PauseTimer()
    {
        // Only the state changes here, so any code timing the level has to read CurrentGameState.
        CurrentGameState = GameState.GamePaused;
    }

    /// <summary>
    /// Resume the level timer
    /// </summary>
    public void ResumeTimer()
    {
        CurrentGameState = GameState.GameResumed;
    }

    #endregion

    #region Check Components

    public bool IsSFXControllerAvailable()
    {
        if (GDK_SFXController.Instance)
        {
            return true;
        }
        return false;
    }

    #endregion
}
