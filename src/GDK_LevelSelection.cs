/*
 * Builds the level-select screen. Awake hides the banner and runs the ad check, and Start sets up
 * the scene and wires the level buttons. The buttons are found under LevelsPanel, sorted by their
 * numeric GameObject names, and each is bound to SelectLevel with its 1-based level. SelectLevel
 * stores the choice in GameManager, shows its info text, and SwitchLevelState moves the single
 * highlight object and enables or disables each button. NextButton and BackButton share
 * StartLoadNextScene, so only one scene transition can begin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_LevelSelection : MonoBehaviour {

	#region Variables

	[VerticalGroup("LevelSelection", PaddingTop = 5)]

	[BoxGroup("LevelSelection/Scene Settings")]
	[SerializeField]
	private Scenes PreviousScene;

	[BoxGroup("LevelSelection/Scene Settings")]
	[SerializeField]
	private Scenes NextScene;

	[BoxGroup("LevelSelection/Scene Settings")]
	[SerializeField]
	private bool EnableLoadingScreen;

	[BoxGroup("LevelSelection/Scene Settings")]
	[SerializeField]
	private bool EnableLevelInfo;

	[VerticalGroup("UI", PaddingTop = 5)]

	[FoldoutGroup("UI/UI Panels")]
	[SerializeField]
	private GameObject LevelsPanel;

	[FoldoutGroup("UI/UI Panels")]
	[SerializeField]
	private GameObject HighlightState;

	[FoldoutGroup("UI/UI Panels")]
	[SerializeField]
	private GameObject InfoPanel;

	[FoldoutGroup("UI/UI Panels")]
	[SerializeField]
	private Text InfoText;

	[VerticalGroup("LevelInfo", PaddingTop = 5)]

	[ShowIf("EnableLevelInfo", true)]
	[Multiline]
	[ListDrawerSettings(Expanded = false, ShowIndexLabels = true, DraggableItems = false, ShowPaging = true, NumberOfItemsPerPage = 10)]
	[SerializeField]
	private string[] LevelInfo;

	private float FadeDuration = 0.5f;

	private bool EnableAd;

	/// <summary>
	/// Inspector-independent default; InitializeScene replaces it with the value from GDKSettings
	/// before any button state is computed.
	/// </summary>
	private int PlayableLevels = 10;

	private int SequenceID;

	private bool LockLevels;

	private List<Button> LevelButtons = new List<Button> ();

	private Scenes CurrentScene;

	/// <summary>
	/// Set by the first Next or Back press and never cleared here, so later presses during the fade
	/// do nothing.
	/// </summary>
	private bool StartLoadNextScene;

	#endregion

	#region InitialSetup

	/// <summary>
	/// Called from Awake, so CurrentScene is already set when Start reports it through
	/// AdsManager.SceneLoadEvent.
	/// </summary>
	private void InitializeAdsData () {

		CurrentScene = Scenes.LevelSelection;
		SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);
		ShowAds (SequenceID);
	}

	#endregion

	#region MonoBehaviour.Functions

	private void Awake () {

        BrireLio.EasyMonetizer.EasyMonetizer.Instance.HideBannerAd();
        InitializeAdsData ();

	}

	private void Start () {

		GameManager.Instance.InitializeGame ();
		InitializeScene ();
		InitializeLevels();

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
		}

		AdsManager.SceneLoadEvent (CurrentScene.ToString ());
	}

	#endregion

	#region CustomFunctions

	private void InitializeScene () {

		AudioListener.pause = false;
		PlayableLevels = GDKSettings.GetPlayableLevels();
		LockLevels = GDKSettings.GetLevelLockStatus();

		FadeDuration = GDKSettings.GetFadeDuration();
		HighlightState.SetActive(false);

		if (EnableLevelInfo) {
			InfoPanel.SetActive(true);
		}

		else {
			InfoPanel.SetActive(false);
		}
	}

	private void InitializeLevels () {

		// add all the level buttons to a list
		Button[] Buttons = LevelsPanel.transform.GetComponentsInChildren<Button>();

		for (int i = 0; i < Buttons.Length; i++) {
			LevelButtons.Add(Buttons[i]);
		}

		// rearrange the level buttons in the list
		LevelButtons = LevelButtons.OrderBy(x => int.Parse(x.gameObject.name)).ToList();

		for (int i = 0; i < LevelButtons.Count; i++) {

			// Copy per iteration so each closure keeps its own level; capturing i directly would
			// give every button the loop's final value.
			int Level = i + 1;

			LevelButtons[i].onClick.AddListener(() => {
				SelectLevel(Level);
			});

			if (GameManager.Instance.IsSFXControllerAvailable()) {
				LevelButtons[i].onClick.AddListener(() => {
					GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
				});
			}
		}

		// select the highlighted level or last played level on scene load
		if (LockLevels) {
			// With locking on, the last saved level is preselected but clamped to PlayableLevels:
			// saved 12 with 10 playable selects 10.
			if (SaveData.Instance.Level > PlayableLevels) {
				SelectLevel (PlayableLevels);
			} else {
				SelectLevel (SaveData.Instance.Level);
			}
		}

		else {
			SelectLevel (1);
		}
	}

	/// <summary>
	/// Level is 1-based; with level info enabled, LevelInfo needs at least as many entries as
	/// selectable levels or this indexes out of range.
	/// </summary>
	private void SelectLevel (int Level) {

		GameManager.Instance.CurrentLevel = Level;
		if (EnableLevelInfo)
			InfoText.text = LevelInfo[Level - 1];
		SwitchLevelState(Level);
	}

	/// <summary>
	/// i is a 0-based index while Level is 1-based. A button is usable when i &lt; PlayableLevels,
	/// and with locking also when i &lt; SaveData.Level. Example: Level 3, saved level 5, playable
	/// 10 gives indices 0–4 usable with the highlight on index 2, and indices 5–9 disabled.
	/// </summary>
	private void SwitchLevelState (int Level) {

		for (int i = 0; i < LevelButtons.Count; i++) {

			if (!LockLevels) {
				
				if (i < PlayableLevels) {
					if (i == (Level - 1)) {
						HighlightState.SetActive(true);
						// Reparenting the one highlight object moves it off the previous button;
						// zero offsets put its edges on its anchors, so with stretched anchors it
						// covers the new button.
						HighlightState.transform.SetParent(LevelButtons[i].gameObject.transform);
						HighlightState.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
						HighlightState.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
					}else {
						// The first child of a button is shown for usable levels and hidden for
						// unusable ones, in step with interactable.
						LevelButtons[i].transform.GetChild(0).gameObject.SetActive(true);
						LevelButtons[i].interactable = true;
					}
				}else {
					LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
					LevelButtons[i].interactable = false;
				}
			}else if (LockLevels) {
				if (i < SaveData.Instance.Level && i < PlayableLevels) {
					if (i == (Level - 1)) {
						HighlightState.SetActive(true);
						HighlightState.transform.SetParent(LevelButtons[i].gameObject.transform);
						HighlightState.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
						HighlightState.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
					}else {
						LevelButtons[i].transform.GetChild(0).gameObject.SetActive(true);
						LevelButtons[i].interactable = true;
					}
				}else {
					LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
					LevelButtons[i].interactable = false;
				}
			}


		}
	}

	private void ButtonPressed () {

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
		}
	}

	#endregion

	#region UI Buttons

	/// <summary>
	/// SessionStartScene records where the session began. With the loading screen enabled, the
	/// target goes into NextSceneToLoad, and the LoadingScreen scene is loaded instead to read it.
	/// </summary>
	public void NextButton () {

		if (!StartLoadNextScene) {

			StartLoadNextScene = true;
			GameManager.Instance.SessionStartScene = CurrentScene;
			ButtonPressed ();

			if (EnableLoadingScreen) {
				GameManager.Instance.NextSceneToLoad = NextScene;
				Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
			} else {
				Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
			}

		}
	}

	public void BackButton () {

		if (!StartLoadNextScene) {

			ButtonPressed ();
			StartLoadNextScene = true;
			LoadPreviousScene ();
		}
	}

	#endregion

	#region ExtraFunctions

	private void LoadPreviousScene () {
		Fader.Instance.FadeIn(FadeDuration).LoadLevel(PreviousScene.ToString()).FadeOut(FadeDuration);
	}

	#endregion

	#region Advertisements

	private void ShowAds (int id) {

		AdsManager.DestroyIcon();

		// An interstitial needs the scene's ad flag, the global ad switch and no ad-removal
		// purchase; the icon is destroyed either way.
		if (EnableAd && GDKSettings.IsAdvertisementsEnabled() && !SaveData.Instance.RemoveAds) {
            // Interstitial shows only when the counter is even. The post-increment compares the
            // old value, so after 2 it resets to 1; 1 skips, 2 shows: every second visit.
            if (GameManager.Instance.ravenAdcounter % 2 == 0)
            {
                BrireLio.EasyMonetizer.EasyMonetizer.Instance.HideBannerAd();
                BrireLio.EasyMonetizer.EasyMonetizer.Instance.ShowRavenInterstitialAd();
            }
            if (GameManager.Instance.ravenAdcounter++ >= 2)
            {
                GameManager.Instance.ravenAdcounter = 1;
            }

        }
	}

	#endregion
}
