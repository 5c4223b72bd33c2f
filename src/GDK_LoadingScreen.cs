/*
 * Loads the scene named in GameManager.NextSceneToLoad in the background and holds it back with
 * allowSceneActivation off. Each frame, Update eases the fill bar along. Once both the bar and the
 * load are nearly done, ActivateLevel starts once: it fades in, waits, lets the scene activate,
 * then fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class GDK_LoadingScreen : MonoBehaviour {

	#region Variables

	[FoldoutGroup("UI Panels")]
	[SerializeField]
	private Image LoadingBar;
	private bool EnableAd;

	private int SequenceID;

	private AsyncOperation Async;

	private bool LevelLoadComplete;

	private Scenes CurrentScene;

	private float FadeDuration = 0.5f;

	#endregion

	#region MonoBehaviour.Functions

	private void Start () {

		InitializeScene ();
		StartCoroutine (StartLevelLoad ());
	}

	#endregion

	#region CustomFunctions

	private void InitializeScene () {

		CurrentScene = Scenes.LoadingScreen;

		FadeDuration = GDKSettings.GetFadeDuration();
		SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
		EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

		LoadingBar.fillAmount = 0;

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
		}

		ShowAds (SequenceID);
	}

	private void Update () {

		if (Async != null && !Async.isDone) {

			// Below 0.8 the bar eases toward Async.progress, which Unity holds at 0.9 while
			// activation is off. Above 0.8 it eases toward 1 five times faster: at 60 fps a bar at
			// 0.8 moves to about 0.816.
			if (LoadingBar.fillAmount < 0.8f) {
				LoadingBar.fillAmount = Mathf.Lerp(LoadingBar.fillAmount, Async.progress, Time.deltaTime);
			}

			else if (LoadingBar.fillAmount >= 0.8f && LoadingBar.fillAmount != 1) {
				LoadingBar.fillAmount = Mathf.Lerp(LoadingBar.fillAmount, 1, Time.deltaTime * 5);

				// 0.9 progress marks the load as finished; LevelLoadComplete keeps ActivateLevel
				// from starting more than once.
				if (LoadingBar.fillAmount >= 0.98f && Async.progress >= 0.9f && !LevelLoadComplete) {
					LevelLoadComplete = true;
					StartCoroutine(ActivateLevel ());
				}
			}
		}
	}

	#endregion

	#region IEnumerator

	IEnumerator StartLevelLoad () {

		Async = SceneManager.LoadSceneAsync(GameManager.Instance.NextSceneToLoad.ToString());
		Async.allowSceneActivation = false;

		yield return Async;
	}

	IEnumerator ActivateLevel () {
		if(GameManager.Instance.NextSceneToLoad.Equals(Scenes.GamePlay) && GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.CrossFadeMusicLoop(SoundType.GamePlayMusic);
		}
		Fader.Instance.FadeIn(FadeDuration);
		// The extra 0.2 s beyond the fade makes sure the screen is covered before the new scene
		// activates.
		yield return new WaitForSeconds(FadeDuration + 0.2f);
		Async.allowSceneActivation = true;
		Fader.Instance.FadeOut(FadeDuration);
	}

	#endregion

	#region Advertisements

	private void ShowAds (int id) {

		if (EnableAd && GDKSettings.IsCrossPromoEnabled()) {
            BrireLio.EasyMonetizer.EasyMonetizer.Instance.ShowRavenNativeAd ();
		}
	}

	#endregion
}
