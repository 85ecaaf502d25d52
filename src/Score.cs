using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's score and the starfish counter. A run scores ten points a second until the fish dies
/// and the panels come up; deaths are counted here.
/// </summary>
public class Score : MonoBehaviour {
	public GameStateControl gsc;
	public GUIEvents gui;
	public Text starfishText;
	public Animator starfishAnimator;
	public int currentScore;

	float runTime;

	void Start () {
		UpdateStarfishCount (false);
	}

	void Update () {
		if (!gui.panelsDisplayed) {
			runTime += Time.deltaTime;
			currentScore = Mathf.FloorToInt (runTime * 10);
		}
	}

	public void UpdateStarfishCount (bool animate) {
		starfishText.text = gsc.starfishCount.ToString ();
		starfishAnimator.SetBool ("count", animate);
	}

	public void IncreaseKill () {
		gsc.numberOfDeaths++;
		gsc.deathsSinceToDo++;
	}

	/// <summary>
	/// Only the Endless mode keeps a best score, and posts it to the leaderboard.
	/// </summary>
	public void SaveScore () {
		if (Application.loadedLevelName == "Endless" && currentScore > gsc.endlessHighScore) {
			gsc.endlessHighScore = currentScore;
			gsc.PostLeaderBoardScore (currentScore);
		}
		gui.scoreValueText.text = currentScore.ToString ();
		gui.highScoreValueText.text = gsc.endlessHighScore.ToString ();
		gsc.Save ();
	}
}
