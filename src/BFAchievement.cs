/// <summary>
/// One achievement on one platform; platformId is the platform's own id for it.
/// </summary>
public class BFAchievement {
	public int id;
	public string name;
	public string displayName;
	public string platformId;
	public string imgURL;
	public AchievementPlatform platform;
	public AchievementType type;
	public int requiredScore;
	public int currentScore;
	public bool unlocked;
}
