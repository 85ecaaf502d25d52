using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The toast for a Newgrounds medal.
/// </summary>
public class NewGroundsPanel : MonoBehaviour {
	public Text nameText;

	public void LoadAchievementDetails (BFAchievement ach) {
		nameText.text = ach.displayName;
	}
}
