// Stand-in for the Google Play Games plug-in (GooglePlayGames). Its user signs in as the account
// that the setting PLAY_GAMES_ACCOUNT names, and fails when none is set. Achievements and scores
// are recorded here, per id, while signed in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		static PlayGamesPlatform instance;

		public readonly Dictionary<string, double> progress = new Dictionary<string, double> ();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int> ();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
		string account;

		public static PlayGamesPlatform Instance {
			get { return instance ?? (instance = new PlayGamesPlatform ()); }
		}

		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return account != null; } }
		public string userName { get { return account ?? string.Empty; } }

		public void Authenticate (Action<bool> callback) {
			account = Environment.GetEnvironmentVariable ("PLAY_GAMES_ACCOUNT");
			if (account == string.Empty)
				account = null;
			Debug.Log (authenticated ? "Play Games: signed in as " + account : "Play Games: sign-in failed");
			callback (authenticated);
		}

		public void SignOut () {
			account = null;
		}

		public void ReportProgress (string achievementID, double value, Action<bool> callback) {
			if (authenticated)
				progress [achievementID] = Math.Max (value, progress.ContainsKey (achievementID) ? progress [achievementID] : 0);
			callback (authenticated);
		}

		public void IncrementAchievement (string achievementID, int stepsToIncrement, Action<bool> callback) {
			if (authenticated)
				steps [achievementID] = stepsToIncrement + (steps.ContainsKey (achievementID) ? steps [achievementID] : 0);
			callback (authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated)
				scores [board] = Math.Max (score, scores.ContainsKey (board) ? scores [board] : long.MinValue);
			callback (authenticated);
		}

		/// <summary>
		/// The stub only writes the recorded progress and steps to the log, while the real plug-in
		/// opens the Play Games achievements screen. Likewise ShowLeaderboardUI below only logs
		/// scores, instead of opening the leaderboard screen.
		/// </summary>
		public void ShowAchievementsUI () {
			Debug.Log ("Play Games achievements of " + userName + ":");
			foreach (var p in progress)
				Debug.Log ("  " + p.Key + " " + p.Value + "%");
			foreach (var s in steps)
				Debug.Log ("  " + s.Key + " " + s.Value + " steps");
		}

		public void ShowLeaderboardUI () {
			Debug.Log ("Play Games leaderboards of " + userName + ":");
			foreach (var s in scores)
				Debug.Log ("  " + s.Key + " " + s.Value);
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public interface OnStateLoadedListener {
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}
