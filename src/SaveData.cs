/*
 * Holds all of a player's progress as public fields of one serializable class, so that it can be
 * written and read back whole. The two lists start empty rather than null, so a new SaveData has
 * no unlocked items and no achievement state.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Everything GameStateControl keeps between runs.
/// </summary>
[Serializable]
public class SaveData {
	public List<int> UnlockedItemIds = new List<int> ();
	public List<BFAchievementData> SavedAchievementData = new List<BFAchievementData> ();

	public int CurrentClothingId;
	public int CurrentHatId;
	public int CurrentGlassesId;
	public int CurrentBeardId;
	public int CurrentAccessoireId;

	public int prize1Id;
	public int prize2Id;
	public int prize3Id;

	public int endlessHighScore;
	public int maxLevel;
	public int starfishCount;
	public bool userWasLoggedInToGP;
	public string lastModeName;

	public double presentAvailableTime;
	public bool presentNotifcationsEnabled;
	public int currentPresentDelay;

	public int numberOfDeaths;
	public int numberOfPearls;
	public int deathsSinceToDo;

	public int lastRatingDeaths;
	public bool userHasRated;
}
