using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievements panel signs in to Google Play and shows how that went.
/// </summary>
public class AchievementPanel : MonoBehaviour {
	public GameStateControl gsc;
	public Text statusText;

	void SignIn () {
		if (gsc.UserIsAuthenticated ())
			UserLoggedIn ();
		else
			gsc.LoginToGooglePlay (this);
	}

	void UserLoggedIn () {
		statusText.text = "Signed in as " + gsc.signedInUserName;
	}

	void LoginFailed () {
		statusText.text = "Google Play sign-in failed";
	}

	void UserLoggedOut () {
		statusText.text = "Signed out of Google Play";
	}
}
