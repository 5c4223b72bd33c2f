/*
 * Runs a music and sound-effects volume panel. Each time the panel is enabled, its two sliders are
 * reloaded from the saved volumes. Slider moves are pushed live to the sound controller when one
 * is available. The panel closes either by saving the slider values or by restoring the stored
 * ones.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GDK_GameSettings : MonoBehaviour {

	#region Variables

	[FoldoutGroup("UI Panels")]
	public Slider MusicSlider;

	[FoldoutGroup("UI Panels")]
	public Slider SFXSlider;

	#endregion

	#region MonoBehaviour.Function

	private void OnEnable () {

		LoadStoredValues();
	}

	#endregion

	#region CustomFunction

	private void LoadStoredValues () {

		MusicSlider.value = SaveData.Instance.MusicVolume;
		SFXSlider.value = SaveData.Instance.SFXVolume;
	}

	/// <summary>
	/// Only previews the volume; nothing is stored until SaveSettings copies the slider values into
	/// SaveData and calls the save routine.
	/// </summary>
	public void SetMusicVolume () {

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.SetMusicVolume(MusicSlider.value);
		}
	}

	public void SetSFXVolume () {

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.SetSFXVolume(SFXSlider.value);
		}
	}

	public void SaveSettings () {

		SaveData.Instance.MusicVolume = MusicSlider.value;
		SaveData.Instance.SFXVolume = SFXSlider.value;

		GDK_SaveLoad.SaveProgress();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the sliders first, then asks the controller to reload its volumes, so the sliders and
	/// the audio match again.
	/// </summary>
	public void DiscardSettings () {

		LoadStoredValues();

		if (GameManager.Instance.IsSFXControllerAvailable()) {
			GDK_SFXController.Instance.LoadDefaultVolumes();
		}

		gameObject.SetActive(false);
	}

	#endregion
}
