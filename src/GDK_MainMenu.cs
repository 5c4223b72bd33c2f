/*
 * Runs the main menu. Awake decides whether to show ads, skipping them on the first launch. Start
 * sets up audio and panels and asks for a player name if none is saved. The mode buttons write the
 * career and multiplayer flags into GameManager, then start a single fade-driven scene load
 * guarded by StartLoadNextScene. That load goes either straight to the target or through the
 * loading screen via NextSceneToLoad. The other handlers open panels or links, start purchases, or
 * reset the save data.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.UI;

public class GDK_MainMenu : MonoBehaviour {

	#region Variables

	[VerticalGroup("MainMenu", PaddingTop = 5, PaddingBottom = 5)]

	[BoxGroup("MainMenu/Scene Settings")]
	[SerializeField]
	private Scenes NextScene;

	[BoxGroup("MainMenu/Scene Settings")]
	[SerializeField]
	private bool EnableLoadingScreen;

	[FoldoutGroup("UI Panels")]
	[SerializeField]
	private GameObject SettingsScreen;

	[FoldoutGroup("UI Panels")]
	[SerializeField]
	private GameObject ExitScreen;

	private float FadeDuration = 0.5f;

	private bool EnableAd;

	private int SequenceID;

	// flag to check if any scene is under transition
	private bool StartLoadNextScene;

	private bool careerMode = true;

	private Scenes CurrentScene;

	[SerializeField]
	Text playerName;

	[SerializeField]
	InputField playerInputField;

	[SerializeField]
	GameObject nameDialog, invalidNameDialog;

	#endregion

	#region InitialSetup

	private void InitializeAdsData () {

		CurrentScene = Scenes.MainMenu;
		SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

		// The first visit clears the flag and skips ads; every later visit to the menu shows them.
		if (GameManager.Instance.FirstLaunch) {
			GameManager.Instance.FirstLaunch = false;
		} else {
			ShowAds (SequenceID);
		}
	}

	#endregion

	#region MonoBehaviour.Functions

	private void Awake () {

		InitializeAdsData ();
	}

	private void Start () {

		GameManager.Instance.InitializeGame ();
		InitializeScene ();

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
		}

		// An empty saved name opens the name dialog; otherwise the label shows the stored name.
		if(SaveData.Instance.PlayerName.CompareTo("")== 0)
	
		{
			print("nulll show dialog");
			ChangeName ();
		}
		else

		{
			playerName.text = SaveData.Instance.PlayerName;
		}
		print ("*********************" + GameManager.Instance.MultiplayerMode);
		AdsManager.SceneLoadEvent (CurrentScene.ToString ());
	}

	public void ChangeName()
	{
		nameDialog.SetActive (true);
	}
	public void SetPlayerName()
	{
		// Empty input opens the invalid-name dialog and leaves the name dialog open. A valid name
		// is stored in upper case, but the label shows the text as typed until the next Start
		// reloads it from SaveData.
		if(playerInputField.text.CompareTo("")== 0)
		{
			invalidNameDialog.SetActive(true);
		}
		else
		{
			SaveData.Instance.PlayerName = playerInputField.text.ToUpper();
			GDK_SaveLoad.SaveProgress();
			playerName.text = playerInputField.text;
			nameDialog.SetActive(false);

		}
	}

	void Update () {

		// The Android back button maps to KeyCode.Escape, so it opens the exit prompt.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
			
				OpenExitScreen();
			}
		}
	}

	#endregion

	#region CustomFunctions

	private void InitializeScene () {
		
		AudioListener.pause = false;

		FadeDuration = GDKSettings.GetFadeDuration();

		SettingsScreen.SetActive(false);
		ExitScreen.SetActive(false);
	}

	#endregion

	#region UI Buttons

	public void PlayGame () {

		if (!StartLoadNextScene) {

			GameManager.Instance.MultiplayerMode = false;
            GameManager.Instance.CareerMode      = true;
            ButtonPressed();
			StartLoadNextScene = true;
			GameManager.Instance.SessionStartScene = CurrentScene;
			LoadNextScene(NextScene);
	
		}
	}

    /// <summary>
    /// Goes to PlayerSelection rather than NextScene, with CurrentLevel fixed at 2 and career mode
    /// off.
    /// </summary>
    public void SurvivalMode()
    {

        if (!StartLoadNextScene)
        {
            GameManager.Instance.MultiplayerMode = false;
            GameManager.Instance.CurrentLevel    = 2;
            GameManager.Instance.CareerMode      = false;
            ButtonPressed();
            StartLoadNextScene = true;
            GameManager.Instance.SessionStartScene = CurrentScene;
            LoadNextScene(Scenes.PlayerSelection);
        }
    }
    
    /// <summary>
    /// Unlike PlayGame, the mode flags are written after LoadNextScene has been called.
    /// </summary>
    public void MultiplayerMode () {

		if (!StartLoadNextScene) {

			ButtonPressed ();
			StartLoadNextScene = true;
			GameManager.Instance.SessionStartScene = CurrentScene;
			LoadNextScene (Scenes.PlayerSelection);
            GameManager.Instance.CareerMode = false;
            GameManager.Instance.MultiplayerMode = true;
        }
	}

	public void OpenSettingsScreen () {

		ButtonPressed();
		SettingsScreen.SetActive(true);
	}

	public void CloseSettingsScreen () {

		ButtonPressed();
		SettingsScreen.SetActive(false);
	}

	public void OpenFBPage () {

		Application.OpenURL(GDKSettings.GetFacebookURL());
	}

	public void OpenExitScreen () {

		ButtonPressed();
		ExitScreen.SetActive(true);
	}

	public void CloseExitScreen () {

		ButtonPressed();
		ExitScreen.SetActive(false);
	}

	public void ExitGame () {

		Application.Quit();
	}

    

    public void OpenMoreGames () {

		ButtonPressed();

        Application.OpenURL(GDKSettings.GetMoreFunURL());
	}

	public void RateGame ()
	{
		NPBinding.Utility.RateMyApp.AskForReviewNow ();
	}

	/// <summary>
	/// Asks the purchase controller for the product at index 0.
	/// </summary>
	public void RemoveAds () {
		
		ButtonPressed ();
		GDK_InAppController.Instance.BuyInAppProduct (0);
	}

	public void RestorePurchases () {

		ButtonPressed ();
		GDK_InAppController.Instance.RestorePurchases ();
	}

	/// <summary>
	/// Drops the current instance, deletes the stored progress, then creates a fresh SaveData
	/// before LoadProgress runs, so loading has an instance to fill.
	/// </summary>
	public void ResetGame () {

		SaveData.Instance = null;
		GDK_SaveLoad.DeleteProgress ();
		SaveData.Instance = new SaveData ();
		GDK_SaveLoad.LoadProgress ();
	}

	private void ButtonPressed () {

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
		}
	}

	#endregion

	#region ExtraFunctions

	/// <summary>
	/// With the loading screen enabled, the target is stored in NextSceneToLoad and the
	/// LoadingScreen scene is loaded, which reads it and continues the load.
	/// </summary>
	private void LoadNextScene (Scenes sceneName) {

		if (EnableLoadingScreen) {
			GameManager.Instance.NextSceneToLoad = sceneName;
			Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
		} else {
			Fader.Instance.FadeIn(FadeDuration).LoadLevel(sceneName.ToString()).FadeOut(FadeDuration);
		}
	}

	#endregion

	#region Advertisements

	/// <summary>
	/// When the scene's ad flag and the global ad switch both allow it, shows the advertisement for
	/// this scene's sequence id, then the icon and the banner.
	/// </summary>
	private void ShowAds (int id) {

		if (EnableAd && GDKSettings.IsAdvertisementsEnabled()) {
			AdsManager.ShowAdvertisement (id, CurrentScene.ToString ());
			AdsManager.ShowIcon ();
			AdsManager.ShowBanner ();
		    }
		}

	#endregion
}
