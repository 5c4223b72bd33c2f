// Stand-in for VoxelBusters' Native Plugins binding: native alert dialogs, the billing store and
// rate-my-app. Dialogs print through Debug.Log and stay open until the host answers them (Press).
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;
using UnityEngine;

namespace VoxelBusters.NativePlugins.UI
{
	public delegate void AlertDialogCompletion(string buttonPressed);
}

public static class NPBinding
{
	public static readonly Billing Billing = new Billing();

	public static class UI
	{
		// The open dialog; a new one replaces it.
		static string s_title;
		static string[] s_buttons;
		static AlertDialogCompletion s_callback;

		static UI()
		{
			PlayerLoop.Resetting += () => { s_title = null; s_buttons = null; s_callback = null; };
		}

		public static void ShowAlertDialogWithSingleButton(string title, string message, string button, AlertDialogCompletion callback)
		{
			ShowAlertDialogWithMultipleButtons(title, message, new[] { button }, callback);
		}

		public static void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttons, AlertDialogCompletion callback)
		{
			s_title = title;
			s_buttons = buttons;
			s_callback = callback;
			Debug.Log("Dialog \"" + title + "\": " + message + " [" + string.Join("] [", buttons) + "]");
		}

		/// <summary>Stand-in only: the player taps button on the open dialog.</summary>
		public static bool Press(string button)
		{
			if (s_buttons == null || System.Array.IndexOf(s_buttons, button) < 0)
			{
				Debug.LogWarning(s_buttons == null ? "No dialog is open" : "Dialog \"" + s_title + "\" has no button " + button);
				return false;
			}
			AlertDialogCompletion callback = s_callback;
			s_title = null;
			s_buttons = null;
			s_callback = null;
			if (callback != null)
				callback(button);
			return true;
		}
	}

	public static class Utility
	{
		public static class RateMyApp
		{
			public static void AskForReviewNow()
			{
				Debug.Log("RateMyApp: Enjoying the game? Please take a moment to rate it.");
			}
		}
	}
}
