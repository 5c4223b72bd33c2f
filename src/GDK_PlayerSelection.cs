/*
 * Drives the character selection screen. It shows one player model at a time with its attribute
 * bars, lets the user step through the Players array with Previous and Next, and decides whether
 * the shown player may be played. On first run it seeds the saved unlock flags so that only the
 * first player is open. A locked player can be unlocked by a rewarded video, which sets the saved
 * flag for whichever player is current. Confirming stores the choice in GameManager and then
 * either loads the next scene, optionally through the loading screen, or starts a multiplayer
 * connection; a shared flag blocks repeated scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_PlayerSelection : MonoBehaviour
{
    /// <summary>
    /// Per-player inspector data. Attributes holds values from 0 to 100, one per UI fill bar and in
    /// the same order.
    /// </summary>
    [System.Serializable]
    public class PlayerAttributes
    {
        [BoxGroup("Player Data")]
        public string PlayerName;

        [BoxGroup("Player Data")]
        public GameObject PlayerObject;

        [BoxGroup("Player Data")]
        [Multiline]
        [Tooltip("Text to display when this Player is locked.")]
        public string PlayerInfo;

        [BoxGroup("Player Attributes")]
        [Range(0, 100)]
        [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false)]
        public int[] Attributes;

        [BoxGroup("Player Purchase Meta")]
        public ItemPurchaseTypes PurchaseType;

        [BoxGroup("Player Purchase Meta")]
        [ShowIf("VirtualItemBasedUnlock")]
        [Tooltip("Price of player in coins.")]
        public int VirtualItemPrice;

        [BoxGroup("Player Purchase Meta")]
        [ShowIf("CurrencyBasedUnlock")]
        [Tooltip("Price of player in real currency.")]
        public float CurrencyItemPrice;

        [BoxGroup("Player Purchase Meta")]
        [ShowIf("LevelBasedUnlock")]
        public int LevelRequired;

        public string GetPlayerName()
        {
            return PlayerName;
        }

        /// <summary>
        /// These three predicates drive the inspector ShowIf attributes, so only the price or level
        /// field that matches PurchaseType is displayed.
        /// </summary>
        public bool LevelBasedUnlock()
        {
            if (PurchaseType.Equals(ItemPurchaseTypes.LevelBased))
            {
                return true;
            }

            return false;
        }

        public bool VirtualItemBasedUnlock()
        {
            if (PurchaseType.Equals(ItemPurchaseTypes.VirtualItem))
            {
                return true;
            }

            return false;
        }

        public bool CurrencyBasedUnlock()
        {
            if (PurchaseType.Equals(ItemPurchaseTypes.CurrencyItem))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Scene UI references. AtrributeFillBars must have the same length as each player's
    /// Attributes, or GetPlayerInfo logs an error and leaves the bars untouched.
    /// </summary>
    [System.Serializable]
    public class Selection_UI
    {
        [Header("Player Attributes")]
        public Text PlayerName;
        public Text PlayerInfoText;
        public GameObject PlayerInfoObject;
        [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false)]
        public Image[] AtrributeFillBars;

        [Header("UI Buttons")]
        public Button PlayLevel;
        public Button NextPlayer;
        public Button PreviousPlayer;
    }

    [VerticalGroup("PlayerSelection", PaddingTop = 5)]
    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    private Scenes PreviousScene;

    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    private Scenes NextScene;

    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    private bool EnableLoadingScreen;

    [VerticalGroup("UI", PaddingTop = 5)]
    [FoldoutGroup("UI/UI Panels")]
    [SerializeField]
    private Selection_UI SelectionUI;

    [VerticalGroup("Attributes", PaddingTop = 5)]
    [FoldoutGroup("Attributes/Player Attributes", true)]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", NumberOfItemsPerPage = 10, ShowPaging = true)]
    [SerializeField]
    private PlayerAttributes[] Players;

    /// <summary>
    /// Read from settings in InitializeScene; when false, every player is playable and
    /// IsPlayerUnlocked is never consulted.
    /// </summary>
    private bool LockPlayers;
    private bool EnableAd;
    /// <summary>
    /// Ad sequence id for this scene, looked up from settings and passed to ShowAds.
    /// </summary>
    private int SequenceID;

    /// <summary>
    /// Index into Players of the shown player. It starts at 0, and only SelectPrevious and
    /// SelectNext change it.
    /// </summary>
    private int currentPlayer;
    private float FadeDuration = 0.5f;
    /// <summary>
    /// Set by the first Next or Back press so that later presses do nothing while the scene change
    /// runs.
    /// </summary>
    public bool StartLoadNextScene;
    private Scenes CurrentScene;

    [SerializeField]
    private GameObject watchVideo;

    /// <summary>
    /// The reward handler is attached only while this component is enabled, so a finished video
    /// unlocks a player only from this screen.
    /// </summary>
    private void OnEnable() { BrireLio.EasyMonetizer.EasyMonetizer.OnRewardedVideoCompleted += OnRewardVideoCompleted; }

    private void OnDisable() { BrireLio.EasyMonetizer.EasyMonetizer.OnRewardedVideoCompleted -= OnRewardVideoCompleted; }

    public void ShowRewardedVideo() { BrireLio.EasyMonetizer.EasyMonetizer.Instance.ShowRewardedVideoAd(0); }

    /// <summary>
    /// Runs from Awake, before Start, so any ad for this scene is requested as soon as the scene
    /// opens.
    /// </summary>
    private void InitializeAdsData()
    {
        CurrentScene = Scenes.PlayerSelection;
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
        ShowAds(SequenceID);
    }

    void Awake() { InitializeAdsData(); }

    /// <summary>
    /// InitializeGame runs before InitializeScene and the seeding below, both of which read
    /// settings and saved data.
    /// </summary>
    void Start()
    {
        GameManager.Instance.InitializeGame();
        InitializeScene();

        // If SavedGame was empty i.e. No data file found or First time use, initialize it with default values:
        if (SaveData.Instance.Players.Count == 0)
        {
            // Seeding example: with four players the saved list becomes true, false, false, false,
            // so only index 0 starts unlocked.
            for (int i = 0; i < Players.Length; i++)
            {
                if (i != 0)
                {
                    SaveData.Instance.Players.Add(false);
                }
                else
                {
                    SaveData.Instance.Players.Add(true);
                }
            }
        }

        // Preload current required data:
        Fader.Instance.FadeOut(FadeDuration);
        GetPlayerInfo();
        // Video availability is checked once here; the button does not follow later changes in ad
        // availability.
        CheckAvailability();

        if (GameManager.Instance.IsSFXControllerAvailable())
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);

        AdsManager.SceneLoadEvent(CurrentScene.ToString());
    }

    void Update() { print(GameManager.Instance.MultiplayerMode); }

    /// <summary>
    /// Greys out the video button when no rewarded video is ready, so the player cannot start an
    /// unlock that would never complete.
    /// </summary>
    private void CheckAvailability()
    {
        if (BrireLio.EasyMonetizer.EasyMonetizer.Instance.IsRewardedVideoAvailable(0)) watchVideo.GetComponent<Button>().interactable = true;
        else watchVideo.GetComponent<Button>().interactable = false;
    }

    private void InitializeScene()
    {
        FadeDuration = GDKSettings.GetFadeDuration();
        LockPlayers = GDKSettings.GetPlayerLockStatus();
    }

    /// <summary>
    /// Rebuilds the whole screen for currentPlayer. It is called at start and after every Previous
    /// or Next step, and it finishes by updating the navigation buttons.
    /// </summary>
    private void GetPlayerInfo()
    {
        // Disable all players except the one being selected:
        for (int i = 0; i < Players.Length; i++)
        {
            if (i == currentPlayer)
            {
                Players[i].PlayerObject.SetActive(true);
                SelectionUI.PlayerName.text = Players[i].PlayerName;
            }
            else if (i != currentPlayer)
            {
                Players[i].PlayerObject.SetActive(false);
            }
        }

        // Check if the number of fill bars and player attributes match, initialize with data if conditions are met:
        if (SelectionUI.AtrributeFillBars.Length != Players[currentPlayer].Attributes.Length)
        {
            Debug.LogError("Quanitity of UI attribute fillbars and Player # " + (currentPlayer + 1) + " atrributes do not match !");
        }
        else
        {
            for (int n = 0; n < SelectionUI.AtrributeFillBars.Length; n++)
            {
                if (n <= Players[currentPlayer].Attributes.Length)
                {
                    // Each attribute value becomes a fill amount by dividing by 100, so 75 gives a
                    // bar that is 0.75 full.
                    SelectionUI.AtrributeFillBars[n].fillAmount = Players[currentPlayer].Attributes[n] / 100.0f;
                }
            }
        }

        // Update UI based on Players state:
        if (!LockPlayers)
        {
            SelectionUI.PlayerInfoObject.SetActive(false);
            SelectionUI.PlayLevel.interactable = true;
        }
        else if (LockPlayers)
        {
            // A locked player shows its PlayerInfo text and the video button and cannot be
            // started; an unlocked player hides both.
            if (IsPlayerUnlocked())
            {
                SelectionUI.PlayerInfoObject.SetActive(false);
                SelectionUI.PlayLevel.interactable = true;
                watchVideo.SetActive(false);
            }
            else if (!IsPlayerUnlocked())
            {
                watchVideo.SetActive(true);
                SelectionUI.PlayerInfoObject.SetActive(true);
                SelectionUI.PlayerInfoText.text = Players[currentPlayer].PlayerInfo;
                SelectionUI.PlayLevel.interactable = false;
            }
        }

        SetSelectionButtonsState();
    }

    /// <summary>
    /// Unlocks whichever player is current when the video ends and saves at once. IsPlayerUnlocked
    /// checks the saved flag for every purchase type except None, so this opens level, coin and
    /// currency players alike.
    /// </summary>
    private void OnRewardVideoCompleted()
    {
        SaveData.Instance.Players[currentPlayer] = true;
        GDK_SaveLoad.SaveProgress();
        watchVideo.SetActive(false);
        SelectionUI.PlayLevel.interactable = true;
    }

    private bool IsPlayerUnlocked()
    {
        // None counts as unlocked. LevelBased passes when the saved level is at least
        // LevelRequired, so level 5 meets a requirement of 5, or when the saved flag is set (a
        // rewarded video unlocked it). VirtualItem and CurrencyItem depend only on the saved flag.
        // Any other value counts as unlocked.
        switch (Players[currentPlayer].PurchaseType)
        {
            case ItemPurchaseTypes.None:
                return true;

            case ItemPurchaseTypes.LevelBased:
                if (SaveData.Instance.Level >= Players[currentPlayer].LevelRequired || SaveData.Instance.Players[currentPlayer])
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case ItemPurchaseTypes.VirtualItem:
            case ItemPurchaseTypes.CurrencyItem:
                return SaveData.Instance.Players[currentPlayer];
        }

        return true;
    }

    /// <summary>
    /// Greys out Previous at the first player and Next at the last; these are the only guards that
    /// keep currentPlayer inside the array.
    /// </summary>
    private void SetSelectionButtonsState()
    {
        if (currentPlayer == 0)
        {
            SelectionUI.PreviousPlayer.interactable = false;
            SelectionUI.NextPlayer.interactable = true;
        }
        else if (currentPlayer == (Players.Length - 1))
        {
            SelectionUI.PreviousPlayer.interactable = true;
            SelectionUI.NextPlayer.interactable = false;
        }
        else
        {
            SelectionUI.PreviousPlayer.interactable = true;
            SelectionUI.NextPlayer.interactable = true;
        }
    }

    public void SelectPrevious()
    {
        ButtonPressed();
        currentPlayer--;
        GetPlayerInfo();
    }

    public void SelectNext()
    {
        ButtonPressed();
        currentPlayer++;
        GetPlayerInfo();
    }

    /// <summary>
    /// The choice is stored one-based, so index 0 is saved as CurrentPlayer 1.
    /// </summary>
    public void NextButton()
    {
        if (StartLoadNextScene == false)
        {
            ButtonPressed();
            StartLoadNextScene = true;
            GameManager.Instance.CurrentPlayer = currentPlayer + 1;
            GameManager.Instance.SessionStartScene = CurrentScene;

            if (EnableLoadingScreen)
            {
                // In single player, the target scene is handed to GameManager for the loading
                // screen to load. In multiplayer, a server connection starts instead of a scene
                // load.
                if (!GameManager.Instance.MultiplayerMode)
                {
                    GameManager.Instance.NextSceneToLoad = NextScene;
                    Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
                }
                else
                {
                    FindObjectOfType<PUN_ConnectionManager>().ConnectToServer();
                }
            }
            else
            {
                if (!GameManager.Instance.MultiplayerMode)
                {
                    Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
                }
                else
                {
                    FindObjectOfType<PUN_ConnectionManager>().ConnectToServer();
                }
            }
        }
    }

    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
    }

    public void BackButton()
    {
        if (StartLoadNextScene == false)
        {
            ButtonPressed();
            StartLoadNextScene = true;
            LoadPreviousScene();
        }
    }

    /// <summary>
    /// Multiplayer and non-career sessions return to the main menu; only career mode goes back to
    /// PreviousScene.
    /// </summary>
    private void LoadPreviousScene()
    {
        if (GameManager.Instance.MultiplayerMode || !GameManager.Instance.CareerMode)
        {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.MainMenu.ToString()).FadeOut(FadeDuration);
        }
        else
        {
            Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
        }
    }

    // Check AdStatus and show Ads if ALL conditions are met:
    private void ShowAds(int id)
    {
        // Both the per-scene ad flag and the global advertisement switch must be on before an ad
        // is requested.
        if (EnableAd)
        {
            if (GDKSettings.IsAdvertisementsEnabled())
            {
                AdsManager.ShowAdvertisement(id, CurrentScene.ToString());
            }
        }
    }
}
