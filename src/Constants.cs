/*
 * Central table of fixed game settings that other scripts read by name: scene names, store product
 * identifiers with the coins and gems each one grants, ad and leaderboard identifiers, score
 * rewards, player prices, per-level score targets and descriptions, and a quest table. Only field
 * initializers run here; there are no methods. Members marked const are fixed at compile time. The
 * plain static fields (Rewards, PropsHealth, the speed factor, the timers and the counters) are
 * shared mutable state that any script can change for every other reader. Level-indexed data is
 * zero-based, matching the values in the nested Levels class.
 */
using UnityEngine;

public class Constants
{
    public const string GamePlayScene = "GamePlay";
    public const string LobbyScene = "Launcher";

    public const float roomCloseTime = 30.0f;

    public const string INAPP_KEY = "YOUR_INAPP_LICENSE_KEY";
    public const string INAPP_CURRENCY = "USD";

    /// <summary>
    /// Three distinct labels: one names both currencies together, and one names each currency
    /// alone.
    /// </summary>
    public const string CURRENCY_TYPE = "COINSGEMS";
    public const string CURRENCY_TYPE_COIN = "COINS";
    public const string CURRENCY_TYPE_GEMS = "GEMS";

    /// <summary>
    /// Store product identifiers. Each PACKAGE_n pairs by its number with PACKAGE_n_COINS_AMOUNT
    /// and PACKAGE_n_GEMS_AMOUNT below, and PACKAGE_VGP pairs with the _VGP_ amounts.
    /// </summary>
    public const string PACKAGE_1 = "com.brilaro.mermaid.coins2500gems8";

    public const string PACKAGE_2 = "com.brilaro.mermaid.coins2500gems8";

    public const string PACKAGE_3 = "com.brilaro.mermaid.coins6500";

    public const string PACKAGE_4 = "com.brilaro.mermaid.gems35";

    public const string PACKAGE_5 = "com.brilaro.mermaid.coins7500gems45";

    public const string PACKAGE_VGP = "com.brilaro.mermaid.vgpseatreasure";

    public const string PACKAGE_UNLOCK_ALL_PLAYERS_LOW = "com.brilaro.rage.lion.package2";

    public const string PACKAGE_UNLOCK_ALL_PLAYERS_HIGH = "com.brilaro.rage.lion.package1";

    public const string PACKAGE_UNLOCK_SURVIVAL_MODE_PLUS_LEVELS = "com.brilaro.angry.bull.unlockall";

    /// <summary>
    /// Coins granted per product, matched to the identifiers above by name. The literal 00 is just
    /// the integer zero, so package 4 grants no coins, while package 1 grants 2000 and package 2
    /// grants 2500.
    /// </summary>
    public const int PACKAGE_1_COINS_AMOUNT = 2000;
    public const int PACKAGE_2_COINS_AMOUNT = 2500;
    public const int PACKAGE_3_COINS_AMOUNT = 6000;
    public const int PACKAGE_4_COINS_AMOUNT = 00;
    public const int PACKAGE_5_COINS_AMOUNT = 7500;
    public const int PACKAGE_VGP_COINS_AMOUNT = 7500;

    /// <summary>
    /// Gem amounts follow the same name pairing and, as written, hold the same numbers as the coin
    /// amounts, with package 4 again at zero.
    /// </summary>
    public const int PACKAGE_1_GEMS_AMOUNT = 2000;
    public const int PACKAGE_2_GEMS_AMOUNT = 2500;
    public const int PACKAGE_3_GEMS_AMOUNT = 6000;
    public const int PACKAGE_4_GEMS_AMOUNT = 00;
    public const int PACKAGE_5_GEMS_AMOUNT = 7500;
    public const int PACKAGE_VGP_GEMS_AMOUNT = 7500;



    /// <summary>
    /// Level count. It equals levelsPerEpisode, the 18 entries of Levels (LEVEL_ONE = 0 through
    /// LEVEL_EIGHTEEN = 17) and the length of the single row in targetsPerLevel, so changing one of
    /// these calls for changing the others with it.
    /// </summary>
    public const int NUMBER_OF_LEVELS = 18;
    public const string LIDTHEBENEFACTOR = "YOUR_LEADERBOARD_ID";
    public const string LIDMASTERBLASTER = "YOUR_LEADERBOARD_ID";
    public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";


    /// <summary>
    /// Interstitial and video ad identifiers come as an Android pair and an iOS pair with matching
    /// names.
    /// </summary>
    public const string INTERSTITIAL_ID_ANDROID = "YOUR_INTERSTITIAL_ID_ANDROID";
    public const string VIDEO_ID_ANDROID = "YOUR_VIDEO_ID_ANDROID";

    public const string INTERSTITIAL_ID_IOS = "YOUR_INTERSTITIAL_ID_IOS";
    public const string VIDEO_ID_IOS = "YOUR_VIDEO_ID_IOS";
    public const string BANNER_ID_IOS = "";
    public const string BANNER_ID_ANDROID = "";


    /// <summary>
    /// The zone names are the same strings on both platforms, so either platform pair resolves to
    /// "defaultZone" and "rewardedVideo".
    /// </summary>
    public const string VIDEO_AD_ZONE_ID_ANDROID = "defaultZone";
    public const string REWARDED_VIDEO_AD_ZONE_ID_ANDROID = "rewardedVideo";

    public const string VIDEO_AD_ZONE_ID_IOS = "defaultZone";
    public const string REWARDED_VIDEO_AD_ZONE_ID_IOS = "rewardedVideo";

    public const int REWARDED_VIDEO_COINS_AWARD = 200;

    public const int JUMP_REWARD = 50;
    public const float TRANSITIONTIME = 0.5f;
    public const int MAX_SPEED_REWARD = 25;

    public const int COINS_DEDUCTION_ON_EVOLVE = 100;

    public const string twitter_consumer_key = "YOUR_TWITTER_CONSUMER_KEY";
    public const string twitter_secret_key = "YOUR_TWITTER_SECRET_KEY";

    public const string GAME_BUNDLE_ID = "com.ralvilia.scarygoat.hellgame";

    public const string FACEBOOK_LINK = "https://www.facebook.com/ExampleGameStudio/";

    public const string PRIVACY_LINK = "http://www.studio.example/privacy";

    public const string TWITTER_LINK = "https://twitter.com/ExampleGameStudio";


    public const string AMAZON_RATEUS_LINK = "amzn://apps/android?p=com.ralvilia.scarygoat.hellgame";
    public const string iOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID?at=YOUR_AFFILIATE_TOKEN";

    public const string iOSAppStoreURLFormat = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID";

    public const string ANDROID_RATEUS_LINK = "market://details?id=com.ralvilia.scarygoat.hellgame";
    /// <summary>
    /// A mutable flag, not a const. It starts false and, being static, is shared across scene
    /// loads, so once set it stays set until code resets it or the app restarts.
    /// </summary>
    public static bool isIntroVideoEnded = false;

    public const int COINS_TO_SKIP_LEVEL = 500;
    public static bool isMegaKillContinue = false;
    /// <summary>
    /// Static rather than const, so gameplay code can alter the factor at runtime; the 1.2 default
    /// comes back only when the app restarts.
    /// </summary>
    public static float PLAYER_SPEED_FACTOR = 1.2f;

    /// <summary>
    /// Mutable like PLAYER_SPEED_FACTOR, unlike the neighbouring const STARS_REWARD, so a change
    /// here affects every later read.
    /// </summary>
    public static int LEVEL_COMPLETE_REWARD = 300;

    public const int STARS_REWARD = 100;


    /// <summary>
    /// All three episode constants hold the same scene name, so whichever one is chosen, the same
    /// scene is named.
    /// </summary>
    public const string SCENE_EPISODE1 = "ScaryGoat2017_Env02";
    public const string SCENE_EPISODE2 = "ScaryGoat2017_Env02";
    public const string SCENE_EPISODE3 = "ScaryGoat2017_Env02";
    public const string SCENE_MENU = "MenuScene";

    public const string tweetText = "Be a Furious Lion and Kill Humans and Animals #mobile #game of #2016 from $STUDIO https://store.example/app";

    public const string PUBLISHER_ID = "YOUR_PUBLISHER_ID";

    public const string CROSSPROMOTION_ID_ANDROID = "YOUR_CROSSPROMOTION_ID_ANDROID";

    public const string MenuPlayers = "MenuPlayers";
    public const string HorseViewPoints = "HorseViewPoints";


    /// <summary>
    /// Zero-based level indices, where level n maps to n - 1. For example, LEVEL_TEN is 9, which
    /// selects targetsPerLevel[0, 9] = 770 and LEVEL_DESCRIPTION[9], the text asking for 770
    /// points.
    /// </summary>
    public class Levels
    {
        public const int LEVEL_ONE = 0;
        public const int LEVEL_TWO = 1;
        public const int LEVEL_THREE = 2;
        public const int LEVEL_FOUR = 3;
        public const int LEVEL_FIVE = 4;
        public const int LEVEL_SIX = 5;
        public const int LEVEL_SEVEN = 6;
        public const int LEVEL_EIGHT = 7;
        public const int LEVEL_NINE = 8;
        public const int LEVEL_TEN = 9;
        public const int LEVEL_ELEVEN = 10;
        public const int LEVEL_TWELVE = 11;
        public const int LEVEL_THIRTEEN = 12;
        public const int LEVEL_FOURTEEN = 13;
        public const int LEVEL_FIFTEEN = 14;
        public const int LEVEL_SIXTEEN = 15;
        public const int LEVEL_SEVENTEEN = 16;
        public const int LEVEL_EIGHTEEN = 17;
    }

    /// <summary>
    /// Display names for selectable players. readonly only fixes the array reference; its elements
    /// can still be overwritten at runtime.
    /// </summary>
    public static readonly string[] PLAYER_NAME = new string[] {
        "Horse 1",
        "Horse 2",
        "Horse 3",
        "Horse 4",
        "Horse 5"
    };

    /// <summary>
    /// Points per object type, for example 100 for train against 20 for fence. These are static,
    /// not const, so a change made by any script is seen by every later reader until restart.
    /// </summary>
    public class Rewards
    {
        public static int fence = 20;
        public static int staticVehicle = 50;
        public static int movingVehicle = 80;
        public static int goals = 10;
        public static int humans = 50;
        public static int simplePole = 10;
        public static int trafficPole = 10;
        public static int smallProps = 10;
        public static int fuel_machine = 50;
        public static int train = 100;
        public static int waterTanker = 50;
        public static int container = 50;
        public static int bolwingPin = 10;
        public static int ball = 10;
        public static int jhoola = 10;
        public static int drivingReward = 150;
        public static int jetpack = 150;
        public static int missile = 100;
        public static int rocket = 100;
        public static int trampoline = 100;
        public static int catapult = 100;
        public static int GunReward = 100;
    }

    /// <summary>
    /// Price per player slot by index. Slot 0 costs 0, so the first slot is free, and prices climb
    /// from 5000 to 35000 at index 5. As with PLAYER_NAME, readonly does not stop writes to
    /// elements.
    /// </summary>
    public static readonly int[] PLAYER_PRICES = new int[] {
        0,
        5000,
        8000,
        12000,
        25000,
        35000
    };

    /// <summary>
    /// Shared counter starting at 0; as plain static state, every script that reads or increments
    /// it sees the one value.
    /// </summary>
    public static int AdsCounter = 0;

    /// <summary>
    /// Booster durations held as mutable statics: 50 for the gun booster and 45 for the grenade
    /// booster.
    /// </summary>
    public static float GunBoosterTime = 50.0f;
    public static float GrenadeBoosterTime = 45.0f;

    /// <summary>
    /// Has no initializer, so it starts at 0.0f until assigned.
    /// </summary>
    public static float driveTime;

    /// <summary>
    /// Health tiers by prop size, from 70 for large down to 25 for small; these are mutable statics
    /// like Rewards.
    /// </summary>
    public class PropsHealth
    {
        public static float LargeProps = 70.0f;
        public static float MediumProps = 50.0f;
        public static float smallProps = 25.0f;
    }

    public const int destroyTime = 30;
    /// <summary>
    /// Must stay a constant because it sets the second dimension of targetsPerLevel. C# rejects the
    /// array initializer unless the row holds exactly this many values, so changing it means
    /// editing the row of 18 targets too.
    /// </summary>
    public const int levelsPerEpisode = 18;
    public const float loadingTime = 1.0f;
    /// <summary>
    /// Indexed [episode, level]. With one episode, only row 0 exists, so targetsPerLevel[0, 3]
    /// gives 400 for LEVEL_FOUR and any other first index throws IndexOutOfRangeException. The
    /// field is not readonly, so the whole array can be replaced at runtime.
    /// </summary>
    public static int[,] targetsPerLevel = new int[1, levelsPerEpisode] {
        { 100, 150, 250, 400, 470, 560, 600, 640, 710, 770, 820, 860, 910, 970, 1020, 1150, 1230, 1300 }};

    /// <summary>
    /// Indexed by level like targetsPerLevel, and each text repeats the target at the same index;
    /// for example, index 4 says 470, as targetsPerLevel[0, 4] does. The + in the fourteenth entry
    /// joins two literals into one string with a line break, so it adds no element.
    /// </summary>
    public static readonly string[] LEVEL_DESCRIPTION = new string[] {
        "Score 100 points by destroying everything!",
        "Score 150 points by hitting whatever you want!",
        "Score 250 points. You can take a ride on the Jetpack to score them fast!",
        "Can you score 400 points? Challenge yourself!",
        "Score 470 points and remember there are Boosters in the game too!",
        "Target is to score 560 points!",
        "Achieve 600 points. You can find Boosters on the way!",
        "Score 640 and get them fast by riding on the Catapult!",
        "Drive the Tractor to destroy things and achieve 710 points!",
        "Create havoc using suicide jackets to achieve 770 points!",
        "Making the Humans suffer will make you earn good points. Achieve 820 points",
        "You can achieve 860 points by destroying cars in parking area!",
        "Egg Gun can help you to achieve 910 points very fast!",
        "Achieve 970 points. Keep in mind that you can achieve points by destroying anything that\n" +
        "comes in your way!.",
        "Score 1020 points. Use Rockets to get more points!",
        "Ride a Jeep and cause chaos to achieve 1150 points!.",
         "achieve 1230 points by Destroying everything you want!.",
        "Use Freeze Gun to achieve 1300 points!",
        "",
    };

    /// <summary>
    /// The mode descriptions are static readonly strings rather than const, so they are fixed after
    /// initialization but read as fields at runtime.
    /// </summary>
    public static readonly string OnlineModeDescription = "kill all to survive and become the most scariest goat";

    public static readonly string FreeModeDescription = "Complete the quests and earn rewards";

    public static readonly string KillerModeDescription = "Earn Maximum points by destroying things in 100 Seconds";

    /// <summary>
    /// Quest table of 36 rows with four strings each: quest text, a key, then two numbers held as
    /// text, so readers must parse the last two columns. Keys repeat with different numbers; for
    /// example, "Car" appears with "1", "7" and "13", and "Fence" appears twice with "15", so a key
    /// alone does not identify a row.
    /// </summary>
    public static readonly string[,] questCounter =
    {
        {"Hit a Human", "Human", "1",   "100"},
        {"Destroy a Car" ,"Car","1",    "200"},
        {"Use Jetpack","Jetpack","1",   "100"},
        {"Use Missile","Missile","1",   "100"},
        {"Get Hit by Train" ,"Train","1",   "400"},
        {"WaterTank Destruction" ,"WaterTank","1",   "100"},
        {"Container Destruction", "Container" ,"1","75"},
        {"Catapult Fly","Catapult" ,"1","75"},
        {"Destroy a Swing","RotatingSwing" ,"1","50"},
        {"Trampoline Jump","Trampoline" ,"1","75"},
        {"Gas Station", "GasStation" ,"1",  "75"},
        {"Destroy a Dumpster","Dumpster" ,"2",   "65"},
        {"Traffic Cone into Pieces","TrafficCone" ,"2",    "40"},
        {"Hit Fences","Fence" ,"15",   "100"},
        {"Hydrant Hit", "Hydrant" ,"5", "40" },
        {"Wrecking Cars", "Car" ,"7",   "600"},
        {"Tare Light Poles","SimplePole" ,"5",  "70"},
        {"Pull out Traffic Poles","TrafficPoles" ,"5",  "100"},
        {"Human Carnage", "Human" ,"2", "200"},
        {"Water Wastage", "WaterTank","2",   "100"},
        {"Shattering Trashcan", "Trashcan" ,"3","30"},
        {"Overthrow Fences","Fence" ,"15",  "200"},
        {"Human Salughter", "Human" ,"3",  "200"},
        {"Catapult Ride", "Catapult" ,"1",  "150"},
        {"Cars Havoc", "Car" ,"13",  "200"},
        {"Container Destruction", "Container" ,"3",  "150"},
        {"Ruin GasStation", "GasStation" ,"5",  "130"},
        {"Bench Sacking", "Bench" ,"3",  "20"},
        {"BillBoard Hit", "BillBoard" ,"2",  "30"},
        {"Use Bubble Gun", "GubbleGun" ,"1",  "100"},
        {"Use Freeze Gun", "FreezeGun" ,"1",  "100"},
        {"Use Electric Gun", "ElectricGun" ,"1",  "100"},
        {"Use Dung Gun", "DungGun" ,"1",  "100"},
        {"Use Egg Gun", "EggGun" ,"1",  "100"},
        {"Use Mini Gun", "MiniGun" ,"1",  "100"},
        {"Use Canon Gun", "CanonGun" ,"1",  "100"}

    };

}
