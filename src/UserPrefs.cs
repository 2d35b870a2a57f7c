using UnityEngine;

/// <summary>
/// The player's saved progress and settings, kept in static fields and stored through PlayerPrefs.
/// The first use loads what was saved; a key never saved gives its default, which makes a new
/// player valid: player 0 and skin 0 unlocked, level 1 of episode 1 unlocked, sound and music on.
/// The current level and episode, the mode flags and the local player are runtime values and are
/// not saved.
/// </summary>
public static class UserPrefs
{
    public enum PlayerRoomLeftCondition
    {
        None,
        LevelFail
    }

    #region Runtime values, not saved
    public static GameObject LocalPlayer;
    public static bool isMultiplayerMode = false;
    public static bool PlayerLeftTheRoom = false;
    public static PlayerRoomLeftCondition roomLeftCondition = PlayerRoomLeftCondition.None;
    /// <summary>
    /// One-based.
    /// </summary>
    public static int currentEpisode = 1;
    /// <summary>
    /// Zero-based.
    /// </summary>
    public static int currentLevel = 0;
    /// <summary>
    /// Seconds of a killer mode round.
    /// </summary>
    public static float KillerModeTime = 100f;
    public static bool isAmazonBuild = false;
    #endregion

    #region Saved values
    public static int totalScore;
    public static int totalCoins;
    public static int playerID;
    public static bool[] playerTextures;
    public static bool[] playerUnlockArray;
    /// <summary>
    /// Per episode, how many of its levels are unlocked: levels 0 to count - 1.
    /// </summary>
    public static int[] unlockLevelsArrays;
    public static bool[] episodeUnlockArray;
    /// <summary>
    /// Free mode opens once unlockLevelsArrays[0] reaches this (see Variables.freeModeEnabled).
    /// </summary>
    public static int unlockFreeAfterLevel;
    /// <summary>
    /// Killer mode opens once unlockLevelsArrays[0] reaches this (see Variables.killerModeEnabled).
    /// </summary>
    public static int unlockMegaAfterLevel;
    public static bool survivalModeUnlocked;
    public static int megaKillCount;
    public static int freeModePlayCount;
    public static bool isSound;
    public static bool isMusic;
    public static bool isRatesUS;
    public static bool isIgnoreAds;

    public static bool joysticktutorial;
    public static bool jumptutorial;
    public static bool attackTutorial;
    public static bool fireTutorial;
    public static bool gernadeTutorial;
    public static bool cameratutorial1;
    public static bool AimTutorial;
    public static bool GrappleTutorial;
    #endregion

    private const int SKIN_COUNT = 5;
    private static readonly int EPISODE_COUNT = Constants.targetsPerLevel.GetLength(0);
    private const int DEFAULT_UNLOCK_FREE_AFTER_LEVEL = 3;
    private const int DEFAULT_UNLOCK_MEGA_AFTER_LEVEL = 5;

    static UserPrefs()
    {
        Load();
    }

    /// <summary>
    /// Reads every saved value; a key never saved gives its default.
    /// </summary>
    public static void Load()
    {
        totalScore = PlayerPrefs.GetInt("totalScore", 0);
        totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
        playerID = PlayerPrefs.GetInt("playerID", 0);

        playerTextures = GetBools("playerTextures", SKIN_COUNT);
        playerTextures[0] = true;
        playerUnlockArray = GetBools("playerUnlockArray", Constants.PLAYER_PRICES.Length);
        playerUnlockArray[0] = true;
        unlockLevelsArrays = GetInts("unlockLevelsArrays", EPISODE_COUNT);
        unlockLevelsArrays[0] = Mathf.Max(unlockLevelsArrays[0], 1);
        episodeUnlockArray = GetBools("episodeUnlockArray", EPISODE_COUNT);
        episodeUnlockArray[0] = true;

        unlockFreeAfterLevel = PlayerPrefs.GetInt("unlockFreeAfterLevel", DEFAULT_UNLOCK_FREE_AFTER_LEVEL);
        unlockMegaAfterLevel = PlayerPrefs.GetInt("unlockMegaAfterLevel", DEFAULT_UNLOCK_MEGA_AFTER_LEVEL);
        survivalModeUnlocked = GetBool("survivalModeUnlocked", false);
        megaKillCount = PlayerPrefs.GetInt("megaKillCount", 0);
        freeModePlayCount = PlayerPrefs.GetInt("freeModePlayCount", 0);
        isSound = GetBool("isSound", true);
        isMusic = GetBool("isMusic", true);
        isRatesUS = GetBool("isRatesUS", false);
        isIgnoreAds = GetBool("isIgnoreAds", false);

        joysticktutorial = GetBool("joysticktutorial", false);
        jumptutorial = GetBool("jumptutorial", false);
        attackTutorial = GetBool("attackTutorial", false);
        fireTutorial = GetBool("fireTutorial", false);
        gernadeTutorial = GetBool("gernadeTutorial", false);
        cameratutorial1 = GetBool("cameratutorial1", false);
        AimTutorial = GetBool("AimTutorial", false);
        GrappleTutorial = GetBool("GrappleTutorial", false);
    }

    /// <summary>
    /// Writes every saved value and flushes PlayerPrefs.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt("totalScore", totalScore);
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("playerID", playerID);

        PlayerPrefs.SetString("playerTextures", JoinBools(playerTextures));
        PlayerPrefs.SetString("playerUnlockArray", JoinBools(playerUnlockArray));
        PlayerPrefs.SetString("unlockLevelsArrays", string.Join(",", unlockLevelsArrays));
        PlayerPrefs.SetString("episodeUnlockArray", JoinBools(episodeUnlockArray));

        PlayerPrefs.SetInt("unlockFreeAfterLevel", unlockFreeAfterLevel);
        PlayerPrefs.SetInt("unlockMegaAfterLevel", unlockMegaAfterLevel);
        SetBool("survivalModeUnlocked", survivalModeUnlocked);
        PlayerPrefs.SetInt("megaKillCount", megaKillCount);
        PlayerPrefs.SetInt("freeModePlayCount", freeModePlayCount);
        SetBool("isSound", isSound);
        SetBool("isMusic", isMusic);
        SetBool("isRatesUS", isRatesUS);
        SetBool("isIgnoreAds", isIgnoreAds);

        SetBool("joysticktutorial", joysticktutorial);
        SetBool("jumptutorial", jumptutorial);
        SetBool("attackTutorial", attackTutorial);
        SetBool("fireTutorial", fireTutorial);
        SetBool("gernadeTutorial", gernadeTutorial);
        SetBool("cameratutorial1", cameratutorial1);
        SetBool("AimTutorial", AimTutorial);
        SetBool("GrappleTutorial", GrappleTutorial);

        PlayerPrefs.Save();
    }

    private static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// A comma-joined list of 0 and 1; entries missing from the saved list are false.
    /// </summary>
    private static bool[] GetBools(string key, int length)
    {
        int[] values = GetInts(key, length);
        bool[] result = new bool[length];
        for (int i = 0; i < length; i++)
        {
            result[i] = values[i] != 0;
        }
        return result;
    }

    private static string JoinBools(bool[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i] ? "1" : "0";
        }
        return string.Join(",", parts);
    }

    /// <summary>
    /// A comma-joined list of numbers; entries missing from the saved list are 0.
    /// </summary>
    private static int[] GetInts(string key, int length)
    {
        int[] result = new int[length];
        string saved = PlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(saved))
        {
            return result;
        }

        string[] parts = saved.Split(',');
        for (int i = 0; i < length && i < parts.Length; i++)
        {
            int value;
            if (int.TryParse(parts[i], out value))
            {
                result[i] = value;
            }
        }
        return result;
    }
}
