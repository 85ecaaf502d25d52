// Stand-in for the native toolkit plug-in: the device's native dialogs and local notifications.
// A rating dialog stays open until the user (the host or a test) presses one of its buttons.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeToolkit {

	public class Dialog {
		public string title, message;
		/// <summary>The buttons in the order of the index the callback gets: never, later, rate.</summary>
		public string[] buttons;
		public Action<string> callback;
	}

	public class Notification {
		public string title, message;
		public int delayMinutes;
	}

	public static Dialog openDialog;
	public static readonly List<Notification> notifications = new List<Notification> ();

	public static void RateApp (string title, string message, string positiveBtnText, string neutralBtnText, string negativeBtnText, string appleId, Action<string> callback) {
		openDialog = new Dialog { title = title, message = message, buttons = new[] { negativeBtnText, neutralBtnText, positiveBtnText }, callback = callback };
	}

	/// <summary>
	/// The user presses a button of the open dialog: it closes and answers with the button's index.
	/// </summary>
	public static void PressButton (int index) {
		Dialog dialog = openDialog;
		openDialog = null;
		Debug.Log ("Dialog: " + dialog.buttons [index]);
		dialog.callback (index.ToString ());
	}

	public static void ShowLocalNotification (string title, string message, int delay, string sound, bool vibrate, string smallIcon, string largeIcon) {
		notifications.Add (new Notification { title = title, message = message, delayMinutes = delay });
	}

	public static void ClearLocalNotifications () {
		notifications.Clear ();
	}
}
