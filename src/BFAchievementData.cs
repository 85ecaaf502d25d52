using System;

/// <summary>
/// The saved state of one achievement, found again by its id.
/// </summary>
[Serializable]
public class BFAchievementData {
	public int id;
	public int currentScore;
	public bool unlocked;
}
