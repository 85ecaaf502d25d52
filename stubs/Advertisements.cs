// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No ad is fetched: a shown video
// is watched to the end, unless viewerSkips says the viewer skips it.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		/// <summary>Set by a test or the host: the viewer skips the next videos.</summary>
		public static bool viewerSkips;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize (string appId, bool testMode) { isInitialized = true; }

		public static bool isReady (string zoneId) { return isInitialized; }

		public static void Show (string zoneId, ShowOptions options) {
			ShowResult result = !isInitialized ? ShowResult.Failed : viewerSkips ? ShowResult.Skipped : ShowResult.Finished;
			Debug.Log ("Ad " + zoneId + ": " + result);
			options.resultCallback (result);
		}
	}
}
