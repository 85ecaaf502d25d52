using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts at the title screen, then takes each argument as a tap and shows the screen after a few
/// seconds. "--skip-ads" has the viewer skip the ads.
/// </summary>
public static class Program {
	public const float SecondsATap = 3;

	public static void Main (string[] args) {
		Application.bundleIdentifier = "com.example.game";
		Host.Load ("TitleScreen");
		Host.Run (SecondsATap);
		Console.Write (Host.Screen ());
		foreach (string tap in args) {
			if (tap == "--skip-ads") {
				Advertisement.viewerSkips = true;
				continue;
			}
			Console.WriteLine ("> " + tap);
			Host.Tap (tap);
			Host.Run (SecondsATap);
			Console.Write (Host.Screen ());
		}
	}
}
