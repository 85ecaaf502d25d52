using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class GameStateControl : MonoBehaviour {

	public Score score;
	public GUIEvents gui;

	public List<UnlockableItem> AllAvailableItems;
	public List<UnlockableItem> UnlockedItems;
	public static List<BFAchievement> AllAchievements;

	public static string lastLoadedLevelName = null;

	public static string kongUsername = "Guest";
	public static string kongGameAuthToken = string.Empty;

	public int endlessHighScore = 0;
	public int maxLevel = 0;
	public int starfishCount = 0;
	public int currentHatId = 0;
	public int currentClothingId = 0;
	public int currentGlassesId = 0;
	public int currentBeardId = 0;
	public int currentAccessoireId = 0;

	public string signedInUserName;

	public bool isInitialized = false;
	public bool userWasLoggedInToGP;

	public bool presentNotifcationsEnabled;

	public string lastModeName;
	public double presentAvailableTime;
	public int currentPresentDelay = 5;

	public int numberOfDeaths;
	public int numberOfPearls;
	public int deathsSinceToDo;
	public int lastRatingDeaths;
	public bool userHasRated;

	private PlayGamesPlatform pgPlatform;
	private static SaveData sd;
	private string leaderBoardId;

	public GameObject topHat;
	public GameObject redHat;
	public GameObject hair;
	public GameObject suit;
	public GameObject sunglasses;
	public GameObject moustache;
	public GameObject umbrella;
	public GameObject baseballCap;
	public GameObject baseballBat;
	public GameObject rifle;
	public GameObject goldfishglass;
	public GameObject coffee;
	public GameObject fullbeard;
	public GameObject kissmouth;
	public GameObject walrusmouth;
	public GameObject unshaven;
	public GameObject goldchain;
	public GameObject hipsterglasses;
	public GameObject nightvision;
	public GameObject monocle;
    public GameObject dealwithit;
    public GameObject undershirt;
	public GameObject uniform;
	public GameObject soldierhelmet;
	public GameObject mohawk;

	public GameObject noItem;
	public GameObject consolationx10;
	public GameObject consolationx25;
	public GameObject consolationx50;

	public GameObject pointyMoustache;
	public GameObject hamburger;
	public GameObject gamepad;
	public GameObject clownNose;
	public GameObject strangeHair;
	public GameObject roundGlasses;
	public GameObject beerStein;
	public GameObject traditionalHat;
	public GameObject lederhosen;
	public GameObject tattoos;
	public GameObject hypnoEyes;
	public GameObject pirateHat;
	public GameObject fancyShirt;
	public GameObject eyePatch;
	public GameObject cutlass;
	public GameObject anchor;
	public GameObject iceCream;
	public GameObject smartphone;
	public GameObject rabbitTeeth;
	public GameObject flanelShirt;
	public GameObject tacticalSunglasses;
	public GameObject scoutingDevice;
	public GameObject number1Glove;
    public GameObject beanie;
    public GameObject emoHair;
    public GameObject headphones;
    public GameObject bunnyEars;
    public GameObject rocket;
    public GameObject windUpKey;
    public GameObject smile;
    public GameObject pigNose;
    public GameObject wheatStraw;
    public GameObject pipe;
    public GameObject tuxedo;
    public GameObject sportyShirt;
    public GameObject hawaiiShirt;
    public GameObject bubblegum;
	public GameObject plateArmor;
    public GameObject medievalHelmet;
    public GameObject thiefMask;
    public GameObject fancyHat;
    public GameObject waistBag;
    public GameObject elephantTrunk;
    public GameObject partyGlasses;
    public GameObject divingMask;
    public GameObject devilHorns;
    public GameObject boomBox;
    public GameObject FOTY;
    public GameObject maintenanceHatch;
    public GameObject haloHat;
    public GameObject bomb;

	public int prize1Id = -1;
	public int prize2Id = -1;
	public int prize3Id = -1;
	public readonly int gambleFee = 100;

	void Start () {
		distribution = WebDistribution.Newgrounds;
		leaderBoardId = "CgkItp-k5f0WEAIQFQ";

        if (Application.loadedLevelName != "Pachinko")
        {
            lastLoadedLevelName = Application.loadedLevelName;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (Application.loadedLevelName != "TitleScreen") {
			pgPlatform = PlayGamesPlatform.Activate ();

			if (Social.localUser.authenticated) {
				signedInUserName = Social.localUser.userName;
			}

            if (Advertisement.isSupported && !Advertisement.isInitialized)
            {
                string gameID = "YOUR_UNITY_ADS_GAME_ID";
                bool testMode = UnityEngine.Debug.isDebugBuild;
                UnityEngine.Debug.Log(string.Format("Initializing Unity Ads for game ID {0} with test mode {1}.", gameID, testMode ? "enabled" : "disabled"));
                Advertisement.Initialize(gameID, testMode);
            }
        }

        AllAvailableItems = new List<UnlockableItem> () { //id has to be the index of the item!
			new UnlockableItem {  name = "noClothing", DisplayName = "No Clothing", associatedPrefab = noItem, type =  UnlockableType.Clothing },
			new UnlockableItem {  id = 1, name = "noHat", DisplayName = "No Hat", associatedPrefab = noItem },
			new UnlockableItem {  id = 2, name = "noGlasses", DisplayName = "No Glasses", associatedPrefab = noItem, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 3, name = "noBeard", DisplayName = "No Beard", associatedPrefab = noItem, type = UnlockableType.Beard },
			new UnlockableItem {  id = 4, name = "noAccessoire", DisplayName = "No Accessoire", associatedPrefab = noItem, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 5, name = "tophat", DisplayName = "Top Hat", associatedPrefab = topHat },
			new UnlockableItem {  id = 6, name = "redhat", DisplayName = "Fedora", associatedPrefab = redHat },
			new UnlockableItem {  id = 7, name = "hair", DisplayName = "Hair", associatedPrefab = hair },
			new UnlockableItem {  id = 8, name = "suit", DisplayName = "Suit", associatedPrefab = suit, type = UnlockableType.Clothing },
			new UnlockableItem {  id = 9, name = "consolationx10", DisplayName = "10 Bonus Starfish", associatedPrefab = consolationx10, type = UnlockableType.Consolation },
			new UnlockableItem {  id = 10, name = "consolationx25", DisplayName = "25 Bonus Starfish", associatedPrefab = consolationx25, type = UnlockableType.Consolation },
			new UnlockableItem {  id = 11, name = "consolationx50", DisplayName = "50 Bonus Starfish", associatedPrefab = consolationx50, type = UnlockableType.Consolation },
			new UnlockableItem {  id = 12, name = "sunglasses", DisplayName = "Sunglasses", associatedPrefab = sunglasses, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 13, name = "moustache", DisplayName = "Moustache", associatedPrefab = moustache, type = UnlockableType.Beard },
			new UnlockableItem {  id = 14, name = "umbrella", DisplayName = "Umbrella", associatedPrefab = umbrella, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 15, name = "baseballCap", DisplayName = "Baseball Cap", associatedPrefab = baseballCap },
			new UnlockableItem {  id = 16, name = "baseballBat", DisplayName = "Baseball Bat", associatedPrefab = baseballBat, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 17, name = "coffee", DisplayName = "Coffee Mug", associatedPrefab = coffee, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 18, name = "fullbeard", DisplayName = "Full beard", associatedPrefab = fullbeard, type = UnlockableType.Beard },
			new UnlockableItem {  id = 19, name = "kissmouth", DisplayName = "Red Lips", associatedPrefab = kissmouth, type = UnlockableType.Beard },
			new UnlockableItem {  id = 20, name = "unshaven", DisplayName = "Unshaven", associatedPrefab = unshaven, type = UnlockableType.Beard },
			new UnlockableItem {  id = 21, name = "goldchain", DisplayName = "Gold Chain", associatedPrefab = goldchain, type = UnlockableType.Clothing },
			new UnlockableItem {  id = 22, name = "undershirt", DisplayName = "Old Undershirt", associatedPrefab = undershirt, type = UnlockableType.Clothing },
			new UnlockableItem {  id = 23, name = "hipsterglasses", DisplayName = "Hipster Glasses", associatedPrefab = hipsterglasses, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 24, name = "dealwithit", DisplayName = "Deal with it.", associatedPrefab = dealwithit, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 25, name = "soldierhelmet", DisplayName = "Soldier Helmet", associatedPrefab = soldierhelmet },
			new UnlockableItem {  id = 26, name = "mohawk", DisplayName = "Mohawk", associatedPrefab = mohawk },
			new UnlockableItem {  id = 27, name = "monocle", DisplayName = "Monocle", associatedPrefab = monocle, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 28, name = "nightvision", DisplayName = "Night Vision", associatedPrefab = nightvision, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 29, name = "uniform", DisplayName = "Uniform", associatedPrefab = uniform, type = UnlockableType.Clothing},
			new UnlockableItem {  id = 30, name = "walrusmouth", DisplayName = "Walrus Mouth", associatedPrefab = walrusmouth, type = UnlockableType.Beard },
			new UnlockableItem {  id = 31, name = "goldfishglass", DisplayName = "Goldfish Bowl", associatedPrefab = goldfishglass, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 32, name = "rifle", DisplayName = "Rifle", associatedPrefab = rifle, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 33, name = "pointyMoustache", DisplayName = "Pointy Moustache", associatedPrefab = pointyMoustache, type = UnlockableType.Beard },
			new UnlockableItem {  id = 34, name = "hamburger", DisplayName = "Hamburger", associatedPrefab = hamburger, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 35, name = "gamepad", DisplayName = "Gamepad", associatedPrefab = gamepad, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 36, name = "clownNose", DisplayName = "Clown Nose", associatedPrefab = clownNose, type = UnlockableType.Beard },
			new UnlockableItem {  id = 37, name = "strangeHair", DisplayName = "Strange Hair", associatedPrefab = strangeHair },
			new UnlockableItem {  id = 38, name = "roundGlasses", DisplayName = "Round Glasses", associatedPrefab = roundGlasses, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 39, name = "beerstein", DisplayName = "Beer Stein", associatedPrefab = beerStein, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 40, name = "traditionalHat", DisplayName = "Traditional Hat", associatedPrefab = traditionalHat },
			new UnlockableItem {  id = 41, name = "lederhosen", DisplayName = "Lederhosen", associatedPrefab = lederhosen, type = UnlockableType.Clothing },
			new UnlockableItem {  id = 42, name = "tattoos", DisplayName = "Rad Tattoos", associatedPrefab = tattoos, type = UnlockableType.Clothing },
			new UnlockableItem {  id = 43, name = "hypnoEyes", DisplayName = "Hypno Eyes", associatedPrefab = hypnoEyes, type = UnlockableType.Glasses},
			new UnlockableItem {  id = 44, name = "pirateHat", DisplayName = "Pirate Hat", associatedPrefab = pirateHat },
			new UnlockableItem {  id = 45, name = "fancyShirt", DisplayName = "Fancy Shirt", associatedPrefab = fancyShirt, type = UnlockableType.Clothing},
			new UnlockableItem {  id = 46, name = "eyePatch", DisplayName = "Eyepatch", associatedPrefab = eyePatch, type = UnlockableType.Glasses },
			new UnlockableItem {  id = 47, name = "cutlass", DisplayName = "Cutlass", associatedPrefab = cutlass, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 48, name = "iceCream", DisplayName = "Ice Cream", associatedPrefab = iceCream, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 49, name = "anchor", DisplayName = "Anchor", associatedPrefab = anchor, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 50, name = "smartphone", DisplayName = "Smartphone", associatedPrefab = smartphone, type = UnlockableType.Accessoire },
			new UnlockableItem {  id = 51, name = "rabbitTeeth", DisplayName = "Rabbit Teeth", associatedPrefab = rabbitTeeth, type = UnlockableType.Beard },
			new UnlockableItem {  id = 52, name = "flanelShirt", DisplayName = "Flanel Shirt", associatedPrefab = flanelShirt, type = UnlockableType.Clothing },
			new UnlockableItem {  id = 53, name = "tacticalSunglasses", DisplayName = "Tactical Sunglasses", associatedPrefab = tacticalSunglasses, type = UnlockableType.Glasses},
			new UnlockableItem {  id = 54, name = "scoutingDevice", DisplayName = "Scouting Device", associatedPrefab = scoutingDevice, type = UnlockableType.Glasses},
			new UnlockableItem {  id = 55, name = "number1Glove", DisplayName = "#1 Glove", associatedPrefab = number1Glove, type = UnlockableType.Accessoire },
            new UnlockableItem {  id = 56, name = "beanie", DisplayName = "Beanie", associatedPrefab = beanie},
            new UnlockableItem {  id = 57, name = "headphones", DisplayName = "Headphones", associatedPrefab = headphones},
            new UnlockableItem {  id = 58, name = "bunnyEars", DisplayName = "Bunny Ears", associatedPrefab = bunnyEars},
            new UnlockableItem {  id = 59, name = "emoHair", DisplayName = "Emotional Haircut", associatedPrefab = emoHair},
            new UnlockableItem {  id = 60, name = "rocket", DisplayName = "Rocket", associatedPrefab = rocket},
            new UnlockableItem {  id = 61, name = "windUpKey", DisplayName = "Wind-Up Key", associatedPrefab = windUpKey},
            new UnlockableItem {  id = 62, name = "pigNose", DisplayName = "Pig Nose", associatedPrefab = pigNose,  type = UnlockableType.Beard},
            new UnlockableItem {  id = 63, name = "smile", DisplayName = "Smile", associatedPrefab = smile,  type = UnlockableType.Beard},
            new UnlockableItem {  id = 64, name = "wheatStraw", DisplayName = "Wheat Straw", associatedPrefab = wheatStraw, type = UnlockableType.Beard},
            new UnlockableItem {  id = 65, name = "pipe", DisplayName = "Bubble Pipe", associatedPrefab = pipe, type = UnlockableType.Beard},
            new UnlockableItem {  id = 66, name = "tuxedo", DisplayName = "Tuxedo", associatedPrefab = tuxedo, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 67, name = "sportyShirt", DisplayName = "Sporty Shirt", associatedPrefab = sportyShirt, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 68, name = "plateArmor", DisplayName = "Plate Armor", associatedPrefab = plateArmor, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 69, name = "hawaiiShirt", DisplayName = "Hawaii Shirt", associatedPrefab = hawaiiShirt, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 70, name = "waistBag", DisplayName = "Waist Bag", associatedPrefab = waistBag, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 71, name = "medievalHelmet", DisplayName = "Medieval Helmet", associatedPrefab = medievalHelmet},
            new UnlockableItem {  id = 72, name = "fancyHat", DisplayName = "Fancy Hat", associatedPrefab = fancyHat},
            new UnlockableItem {  id = 73, name = "thiefMask", DisplayName = "Thief Mask", associatedPrefab = thiefMask,  type = UnlockableType.Glasses},
            new UnlockableItem {  id = 74, name = "bubblegum", DisplayName = "Bubblegum", associatedPrefab = bubblegum,  type = UnlockableType.Beard},
            new UnlockableItem {  id = 75, name = "devilHorns", DisplayName = "Devil's Horns", associatedPrefab = devilHorns},
            new UnlockableItem {  id = 76, name = "partyGlasses", DisplayName = "Party Glasses", associatedPrefab = partyGlasses,  type = UnlockableType.Glasses},
            new UnlockableItem {  id = 77, name = "divingMask", DisplayName = "Diving Mask", associatedPrefab = divingMask,  type = UnlockableType.Glasses},
            new UnlockableItem {  id = 78, name = "elephantTrunk", DisplayName = "Elephant Trunk", associatedPrefab = elephantTrunk,  type = UnlockableType.Beard},
            new UnlockableItem {  id = 79, name = "haloHat", DisplayName = "Halo Hat", associatedPrefab = haloHat},
            new UnlockableItem {  id = 80, name = "maintenanceHatch", DisplayName = "Maintenance Hatch", associatedPrefab = maintenanceHatch, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 81, name = "FOTY", DisplayName = "FOTY Banderole", associatedPrefab = FOTY, type = UnlockableType.Clothing},
            new UnlockableItem {  id = 82, name = "boomBox", DisplayName = "Boombox", associatedPrefab = boomBox, type = UnlockableType.Accessoire},
            new UnlockableItem {  id = 83, name = "bomb", DisplayName = "Bomb", associatedPrefab = bomb, type = UnlockableType.Accessoire},
		};

		AllAchievements = new List<BFAchievement> { //make sure the id really is the index!
			new BFAchievement { name = "mineWhisperer", displayName = "Mine Whisperer", platformId = "CgkItp-k5f0WEAIQBA", platform = AchievementPlatform.GooglePlayGames},
			new BFAchievement {  id = 1, name = "crateSmasher", displayName = "Crate Smasher", platformId = "CgkItp-k5f0WEAIQBQ", platform = AchievementPlatform.GooglePlayGames, requiredScore = 50, type = AchievementType.Progress },
			new BFAchievement {  id = 2, name = "seashellConfusion", displayName = "Seashell Confusion", platformId = "CgkItp-k5f0WEAIQBg", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 3, name = "savinIt", displayName = "Savin' it for later", platformId = "CgkItp-k5f0WEAIQBw", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 4, name = "pearlCollector", displayName = "Pearl Collector", platformId = "CgkItp-k5f0WEAIQCA", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 5, name = "noProblem", displayName = "No Problem", platformId = "CgkItp-k5f0WEAIQCQ", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 6, name = "fashionAddict", displayName = "Fashion Addict", platformId = "CgkItp-k5f0WEAIQCg", platform = AchievementPlatform.GooglePlayGames, requiredScore = 10, type = AchievementType.Progress},
			new BFAchievement {  id = 7, name = "inflatusMaximus", displayName = "Maximus Inflatus", platformId = "CgkItp-k5f0WEAIQCw", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 8, name = "followMe", displayName = "Follow Me!", platformId = "CgkItp-k5f0WEAIQDA", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 9, name = "fooledYou", displayName = "Fooled you!", platformId = "CgkItp-k5f0WEAIQDQ", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 10, name = "floorIsLava", displayName = "The floor is lava", platformId = "CgkItp-k5f0WEAIQDg", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 11, name = "shockingFinish", displayName = "A shocking end", platformId = "CgkItp-k5f0WEAIQDw", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 12, name = "soClose", displayName = "So close", platformId = "CgkItp-k5f0WEAIQEA", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 13, name = "iBelieve", displayName = "I believe I can fly", platformId = "CgkItp-k5f0WEAIQEQ", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 14, name = "floaty", displayName = "Floaty", platformId = "CgkItp-k5f0WEAIQEg", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 15, name = "agentProvocateur", displayName = "Agent Provocateur", platformId = "CgkItp-k5f0WEAIQEw", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 16, name = "boom", displayName = "Boom", platformId = "CgkItp-k5f0WEAIQFA", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 17, name = "efficiency", displayName = "Efficiency", platformId = "CgkItp-k5f0WEAIQFg", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 18, name = "itIsAStart", displayName = "It is a start", platformId = "CgkItp-k5f0WEAIQFw", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 19, name = "feelingIt", displayName = "Feeling it", platformId = "CgkItp-k5f0WEAIQGA", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 20, name = "poser", displayName = "Poser", platformId = "CgkItp-k5f0WEAIQGQ", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 21, name = "electricBoogaloo", displayName = "Electric Boogaloo", platformId = "CgkItp-k5f0WEAIQGg", platform = AchievementPlatform.GooglePlayGames, requiredScore = 50, type = AchievementType.Progress },
			new BFAchievement {  id = 22, name = "painfulWin", displayName = "Painful win", platformId = "CgkItp-k5f0WEAIQGw", platform = AchievementPlatform.GooglePlayGames },
			new BFAchievement {  id = 23, name = "pennyPincher", displayName = "Penny Pincher", platformId = "CgkItp-k5f0WEAIQHA", platform = AchievementPlatform.GooglePlayGames },

			new BFAchievement {  id = 24, name = "mineWhisperer", displayName = "Mine Whisperer", platformId = "The Mine Whisperer", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40869_theminewhisperer.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 25, name = "crateSmasher", displayName = "Crate Smasher", platformId = "Crate Smasher", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40870_cratesmasher.jpg", platform = AchievementPlatform.Newgrounds, requiredScore = 50, type = AchievementType.Progress },
			new BFAchievement {  id = 26, name = "seashellConfusion", displayName = "Seashell Confusion", platformId = "Seashell Confusion", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40871_seashellconfusion.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 27, name = "savinIt", displayName = "Savin' it for later", platformId = "Saving it for later", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40872_savingitforlater.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 28, name = "pearlCollector", displayName = "Pearl Collector", platformId = "Pearl Collector", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40873_pearlcollector.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 29, name = "noProblem", displayName = "No Problem", platformId = "No Problem", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40874_noproblem.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 30, name = "fashionAddict", displayName = "Fashion Addict", platformId = "Fashion Addict", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40875_fashionaddict.jpg", platform = AchievementPlatform.Newgrounds, requiredScore = 10, type = AchievementType.Progress},
			new BFAchievement {  id = 31, name = "inflatusMaximus", displayName = "Maximus Inflatus", platformId = "Maximus Inflatus", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40876_maximusinflatus.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 32, name = "followMe", displayName = "Follow Me!", platformId = "Follow me", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40877_followme.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 33, name = "fooledYou", displayName = "Fooled you!", platformId = "Fooled you", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40878_fooledyou.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 34, name = "floorIsLava", displayName = "The floor is lava", platformId = "The floor is lava", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40879_thefloorislava.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 35, name = "shockingFinish", displayName = "A shocking end", platformId = "A shocking end", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40880_ashockingfinish.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 36, name = "soClose", displayName = "So close", platformId = "So close", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40881_soclose.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 37, name = "iBelieve", displayName = "I believe I can fly", platformId = "I believe I can fly", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40882_ibelieveicanfly.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 38, name = "floaty", displayName = "Floaty", platformId = "Floaty", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40883_floaty.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 39, name = "agentProvocateur", displayName = "Agent Provocateur", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40884_agentprovocateur.jpg", platformId = "Agent Provocateur", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 40, name = "boom", displayName = "Boom", platformId = "Boom", imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40885_boom.jpg", platform = AchievementPlatform.Newgrounds },
			new BFAchievement {  id = 41, name = "efficiency", displayName = "Efficiency", platformId = "Efficiency", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40885_boom.jpg" },
			new BFAchievement {  id = 42, name = "itIsAStart", displayName = "It is a start", platformId = "It is a start", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40910_itisastart.jpg" },
			new BFAchievement {  id = 43, name = "feelingIt", displayName = "Feeling it", platformId = "Feeling it", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40911_feelingit.jpg" },
			new BFAchievement {  id = 44, name = "poser", displayName = "Poser", platformId = "Poser", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40912_poser.jpg" },
			new BFAchievement {  id = 45, name = "electricBoogaloo", displayName = "Electric Boogaloo", platformId = "Electric Boogaloo", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40917_electricboogaloo.jpg", requiredScore = 50, type = AchievementType.Progress },
			new BFAchievement {  id = 46, name = "painfulWin", displayName = "Painful Win", platformId = "Painful Win", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40918_painfulwin.jpg" },
			new BFAchievement {  id = 47, name = "pennyPincher", displayName = "Penny Pincher", platformId = "Penny Pincher", platform = AchievementPlatform.Newgrounds, imgURL = "http://apifiles.ngfiles.com/medals/40000/40653/40919_pennypincher.jpg" },
		};

		Load ();

		if (UnlockedItems.Count == 0) {
			UnlockedItems.Add (AllAvailableItems [0]);
			UnlockedItems.Add (AllAvailableItems [1]);
			UnlockedItems.Add (AllAvailableItems [2]);
			UnlockedItems.Add (AllAvailableItems [3]);
			UnlockedItems.Add (AllAvailableItems [4]);

            presentAvailableTime = Time.time - 10;
			presentNotifcationsEnabled = true;
		    currentPresentDelay = 5;

			userWasLoggedInToGP = true;
			starfishCount = gambleFee * 2;

			currentClothingId = 0;
			currentHatId = 1;
			currentGlassesId = 2;
			currentBeardId = 3;
			currentAccessoireId = 4;

			Save ();
		}

		if (userWasLoggedInToGP) {
			LoginToGooglePlay ();
		}

		CheckForItemAchievements ();
		isInitialized = true;
	}

	public void ShowAd() {

            ShowOptions options = new ShowOptions();
            options.pause = true;
            options.resultCallback = HandleShowResultWithReward;
            
            if (Advertisement.isReady("rewardedVideoZone")) {
            Advertisement.Show("rewardedVideoZone", options);}
}


	public void Save () {
		sd = new SaveData ();

		foreach (var item in UnlockedItems) {
			sd.UnlockedItemIds.Add (item.id);
		}

		foreach (var ach in AllAchievements) {
			BFAchievementData tempAchData = new BFAchievementData ();
			tempAchData.id = ach.id;
			tempAchData.currentScore = ach.currentScore;
			tempAchData.unlocked = ach.unlocked;

			sd.SavedAchievementData.Add (tempAchData);
		}

		sd.CurrentClothingId = currentClothingId;
		sd.CurrentHatId = currentHatId;
		sd.CurrentGlassesId = currentGlassesId;
		sd.CurrentBeardId = currentBeardId;
		sd.CurrentAccessoireId = currentAccessoireId;

		sd.prize1Id = prize1Id;
		sd.prize2Id = prize2Id;
		sd.prize3Id = prize3Id;

		sd.endlessHighScore = endlessHighScore;
		sd.maxLevel = maxLevel;
		sd.starfishCount = starfishCount;
		sd.userWasLoggedInToGP = userWasLoggedInToGP;
		sd.lastModeName = Application.loadedLevelName;

		sd.presentAvailableTime = presentAvailableTime;
		sd.presentNotifcationsEnabled = presentNotifcationsEnabled;
		sd.currentPresentDelay = currentPresentDelay;

		sd.numberOfDeaths = numberOfDeaths;
		sd.numberOfPearls = numberOfPearls;
		sd.deathsSinceToDo = deathsSinceToDo;

		sd.lastRatingDeaths = lastRatingDeaths;
		sd.userHasRated = userHasRated;

		BinaryFormatter bf = new BinaryFormatter ();
		MemoryStream ms = new MemoryStream ();

		bf.Serialize (ms, sd);
		ms.Position = 0;
		PlayerPrefs.SetString ("BaseData", Convert.ToBase64String (ms.ToArray ()));
    
        ms.Dispose();
	}

	public void Load () {
		if (PlayerPrefs.GetString ("BaseData") != string.Empty) {
			BinaryFormatter bf = new BinaryFormatter ();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString("BaseData")));
			sd = (SaveData) bf.Deserialize (ms);
			ms.Dispose();

			UnlockedItems = new List <UnlockableItem>();

			foreach (var id in sd.UnlockedItemIds) {
				UnlockedItems.Add(AllAvailableItems.Find(x => x.id == id));
			}
			UnlockedItems.TrimExcess ();

			foreach (var data in sd.SavedAchievementData) {
				int achIndex = AllAchievements.FindIndex(x => x.id == data.id);
				if (AllAchievements [achIndex].type == AchievementType.Progress)
					AllAchievements [achIndex].currentScore = data.currentScore;
				AllAchievements[achIndex].unlocked = data.unlocked;
			}

			currentClothingId = sd.CurrentClothingId != -1 ? sd.CurrentClothingId : 0;
			currentHatId = sd.CurrentHatId != -1 ? sd.CurrentHatId : 1;
			currentGlassesId = sd.CurrentGlassesId != -1 ? sd.CurrentGlassesId : 2;
			currentBeardId = sd.CurrentBeardId != -1 ? sd.CurrentBeardId : 3;
			currentAccessoireId = sd.CurrentAccessoireId != -1 ? sd.CurrentAccessoireId : 4;

			prize1Id = sd.prize1Id;
			prize2Id = sd.prize2Id;
			prize3Id = sd.prize3Id;

			lastModeName = sd.lastModeName != null ? sd.lastModeName : "Main";
			endlessHighScore = sd.endlessHighScore;
			maxLevel = sd.maxLevel;
			starfishCount = sd.starfishCount;

			presentAvailableTime = sd.presentAvailableTime;
			presentNotifcationsEnabled = sd.presentNotifcationsEnabled;
			currentPresentDelay = sd.currentPresentDelay;

			numberOfPearls = sd.numberOfPearls;
			numberOfDeaths = sd.numberOfDeaths;
			deathsSinceToDo = sd.deathsSinceToDo;

			lastRatingDeaths = sd.lastRatingDeaths;
			userHasRated = sd.userHasRated;
			userWasLoggedInToGP = sd.userWasLoggedInToGP;
		}
	}

	public static double getUnixTimestamp() {
		DateTime epochDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (DateTime.UtcNow - epochDate).TotalSeconds;
	}

	public void CheckForItemAchievements() {
		if (UnlockedItems.Count - 5 >= 10) { //don't count the unlockables automatically given from the start
			UnlockAchievementByName("fashionAddict");
		}
	}

	private void HandleShowResultWithReward (ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully completed. Rewarding the player...");
			starfishCount += 20;
			score.UpdateStarfishCount(true);
			gui.DisplayPachinkoWinGUI();
			gui.SwitchToTipText();
			gui.UpdateGamblingButton();
			Save();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	public static void UnlockAchievementByName(string name) {
		AchievementPlatform pl = AchievementPlatform.None;
		#if UNITY_ANDROID
		pl = AchievementPlatform.GooglePlayGames;
		#endif
		#if UNITY_WEBGL
		pl = AchievementPlatform.Newgrounds;
		#endif

		if (pl != AchievementPlatform.None) {
			int achIndex = AllAchievements.FindIndex(x => x.name == name && x.platform == pl);

			if (achIndex != -1) {
				AllAchievements[achIndex].unlocked = true;
				if (Social.localUser.authenticated) {
				Social.ReportProgress (AllAchievements [achIndex].platformId, 100, (bool success) => { });
			}
		}
	}}

	public static void DisplayAchievement(BFAchievement ach) {
		GUIEvents gui = null;
		GameObject[] canvases = GameObject.FindGameObjectsWithTag("ScreenSpaceCanvas");
		foreach (GameObject canvas in canvases)
			gui = canvas.GetComponent<GUIEvents>();

		if (gui != null) {
			gui.DisplayNGAchievementGUI(ach);
		}
	}

	public static void IncrementAchievementByName(string name, int stepsToIncrement) {
		AchievementPlatform pl = AchievementPlatform.None;
		#if UNITY_ANDROID
		pl = AchievementPlatform.GooglePlayGames;
		#endif
		#if UNITY_WEBGL
		pl = AchievementPlatform.Newgrounds;
		#endif

		int achIndex = AllAchievements.FindIndex(x => x.name == name && x.platform == pl);

		if (achIndex != -1) {
			if (AllAchievements[achIndex].currentScore <= AllAchievements[achIndex].requiredScore) {
				AllAchievements[achIndex].currentScore = System.Math.Min(AllAchievements[achIndex].requiredScore, AllAchievements[achIndex].currentScore + stepsToIncrement);
			}
			if (AllAchievements[achIndex].currentScore >= AllAchievements[achIndex].requiredScore) {
				AllAchievements[achIndex].unlocked = true;
			}
			if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.IncrementAchievement (AllAchievements[achIndex].platformId, stepsToIncrement, (bool success) => { });
		}
	}}

	public void PostLeaderBoardScore(int score) {
		if (Social.localUser.authenticated)
		Social.ReportScore (score, leaderBoardId, (bool success) => {});
	}

	public void ShowAchievements () {
		if (Social.localUser.authenticated)
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboards() {
		if (Social.localUser.authenticated)
		Social.ShowLeaderboardUI ();
	}

	public void LoginToGooglePlay (MonoBehaviour caller = null) {
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					signedInUserName = Social.localUser.userName;
					if (caller != null) {
						caller.SendMessage ("UserLoggedIn");
					}
					userWasLoggedInToGP = true;
					
					foreach (var ach in AllAchievements) {
						if (ach.unlocked) {
							UnlockAchievementByName(ach.name);
						}
					}
					
				} else {
					userWasLoggedInToGP = false;
					if (caller != null) {
						caller.SendMessage("LoginFailed");
					}
				}
			});
		}
	}

	public void LogOutFromGooglePlay (MonoBehaviour caller = null) {
		if (Social.localUser.authenticated) {
			pgPlatform.SignOut ();
			if (caller != null) {
				caller.SendMessage ("UserLoggedOut");
				userWasLoggedInToGP = false;
			}
		}
	}

	public bool UserIsAuthenticated () {
		return Social.localUser.authenticated;
	}

	public void OnKongregateAPILoaded(string userInfoString) {
		Application.ExternalCall("console.log", "Callback from Kongregate");
		isKongregate = true;
		var userInfoParams = userInfoString.Split ("|" [0]);
		kongUserId = Convert.ToInt32 (userInfoParams [0]);
		kongUsername = userInfoParams [1];
		kongGameAuthToken = userInfoParams [2];
	}

	public static WebDistribution distribution;

	public static bool isKongregate;

	public static int kongUserId;
}
