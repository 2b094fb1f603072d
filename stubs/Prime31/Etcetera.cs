// Stand-in for Prime31's Etcetera plug-in: native alerts are printed and answered by the host's
// "answer TEXT" line (alertButtonClickedEvent); the review prompt is printed.
using System;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		/// <summary>The host answers the alert that is showing; false when none is.</summary>
		internal static bool Answer(string button)
		{
			if (!EtceteraAndroid.alertShowing) return false;
			EtceteraAndroid.alertShowing = false;
			alertButtonClickedEvent?.Invoke(button);
			return true;
		}

		internal static void ResetState()
		{
			alertButtonClickedEvent = null;
			EtceteraAndroid.alertShowing = false;
		}
	}

	public static class EtceteraAndroid
	{
		internal static bool alertShowing;

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			alertShowing = true;
			EngineLoop.output($"[alert] {title}: {message} [{positiveButton}] [{negativeButton}]");
		}

		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTest)
		{
			EngineLoop.output($"[review] {title} {message}");
		}
	}
}
