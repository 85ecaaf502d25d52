//**************************************ENUMERATIONS*****************************************

public enum AchievementPlatform
{
	None, GooglePlayGames, Newgrounds
}

public enum AchievementType
{
	OneOff, Progress, Score
}

public enum CaptureMethod
{
	/// <summary>
	/// Each member pairs a capture source with an Asynch or Synch variant of it.
	/// </summary>
	AppCapture_Asynch, AppCapture_Synch, ReadPixels_Asynch, ReadPixels_Synch, RenderToTex_Asynch, RenderToTex_Synch
}

public enum UnlockableType
{
	Hat,Clothing,Glasses,Beard,Accessoire, Consolation
}
public enum CollectibleType
{ 
    /// <summary>
    /// Members are lower-case, unlike the other enums here, so references must use them as written.
    /// </summary>
    starfish, pearl
}
/// <summary>
/// Internal, so this one is usable only inside its own assembly.
/// </summary>
internal enum SceneMode { Regular, Pachinko }

public enum WebDistribution { Newgrounds, Kongregate, GameJolt }

public enum pachinkoMode
{
	Advertisement, Present, RatingReward
}
