using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize panel: the present oyster, or the starfish that an ad or a rating paid.
/// </summary>
public class PachinkoWin : MonoBehaviour {
	public GameObject oyster, reward;
	public Text rewardText;
	public Button[] buttons;
	public bool notificationScheduled;

	void ShowPresent () {
		oyster.SetActive (true);
	}

	void ShowAdReward () {
		reward.SetActive (true);
		rewardText.text = "Thanks for watching! x 20";
	}

	void ShowRatingReward () {
		reward.SetActive (true);
		rewardText.text = "Thanks for rating! x 100";
	}

	public void Activate () {
		foreach (Button button in buttons)
			button.interactable = true;
	}

	public void Deactivate () {
		oyster.SetActive (false);
		reward.SetActive (false);
		foreach (Button button in buttons)
			button.interactable = false;
	}
}
