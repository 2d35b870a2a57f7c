/*
 * Static game state shared by every script and kept across scene loads: input and camera flags,
 * the current level and mode, the level outcome, menu button sources and gun unlocks, plus the
 * enums that type some of these fields. Two read-only properties derive mode availability on each
 * read from UserPrefs progress, comparing the first entry of unlockLevelsArrays with a threshold.
 */
using UnityEngine;

public class Variables
{

    public static bool isSmallObjectBroken = false; //false
    public static bool isGrappleOn = false; //false
    public static bool isDrivingCar = false; //false 
    public static bool isThrownByCatapult = false; //false
    public static bool isFireBtnPressed = false;
    public static bool isGrenadeBtnPressed = false;
    public static float cameraWidth;
    public static float cameraDistance = 4.5f;




    /// <summary>
    /// Enum statics without initializers start at the zero value, so FireBall, Jetpack and
    /// CAREERMODE until assigned.
    /// </summary>
    public static DamageType damageType;

    public static LevelType currentLevelType;

    public static ModeType currentModeType;

    public static bool isLevelComplete;
    public static bool isLevelFail;
    public static bool isLevelSuccessfull;

    public static bool isPaused = false;

    public static float cameraHeight;

    public static bool isBtnRestoreSource = false;
    public static bool isLevelUnlockBtnFreeSource = false;

    public static int currentMissionCount;

    public static int rateCount = 0;

    public static bool neverRateUs = false;

    public static bool loggedInGPG = false;

    public static bool isEnemyHealthBarShowing = false;

    public static bool freeModeEnabled
    {
        get
        {
            // Recomputed on every read: with unlockLevelsArrays[0] at 5 and unlockFreeAfterLevel
            // at 5, the >= test yields true. It needs UserPrefs data with at least one element, or
            // the index throws.
            if(UserPrefs.unlockLevelsArrays[0] >= UserPrefs.unlockFreeAfterLevel)
			{
				return true;
			}
			else
			{
				return false;
			}
        }
    }


    public static bool killerModeEnabled
    {
        get
        {
			// Same test against unlockMegaAfterLevel; reaching the threshold exactly already
			// enables killer mode.
			if(UserPrefs.unlockLevelsArrays[0] >= UserPrefs.unlockMegaAfterLevel)
			{
				return true;
			}
			else
			{
				return false;
			}
        }
    }

    /// <summary>
    /// Source flags record which button began a flow. VideoAdConfirmation sets this flag or
    /// isKillerModeBtnSource before requesting a rewarded video, and nothing in this class clears
    /// them.
    /// </summary>
    public static bool isFreeModeBtnSource = false;

    public static bool isKillerModeBtnSource = false;

    public static bool isTextureUnlockBtnSource = false;

    public static bool isGiftBtnSource = false;

    public static bool isPlayerUnlockBtnSource = false;

    public static bool isFreeCoinsBtnSource = false;

    public static bool effectAnimationCompleted = false;

    public static int selectedTextureIndex = 0;

    public static int GoatMaskNumber;

    public static int currentGift = 0;

    public static bool IsGunsBoosterActive = false;

    #region Guns

    public static bool DefaultGunUnlocked;
    public static bool isBubbleGunUnlocked;
    public static bool isCanonGunUnlocked;
    public static bool isDungGunUnlocled;
    public static bool isEggGunUnlocked;
    public static bool isElectricGunUnlocked;
    public static bool isFreezeGunUnlocked;
    public static bool isMiniGunUnlocked;

    #endregion


    public static bool isFireButtonEnabled = false;
    public static bool isLoadingSpinner = false;

    public enum GameObjectType
    {
        moveableObjects,
        nonMoveableObjects
    };

    public enum DamageType
    {
        FireBall = 0,
        LandAttack
    }

    public enum LevelType
    {
        Jetpack,
        Humans,
        Rocket,
        SucideJacket,
        CarDrive,
        TractorDrive,
        Catapult,
        MovingCarDestroy,
        StaticCarDestroy,
        TrainWreck,
        GasStation,
        Ladder,
        WaterTarget,
        PropsDestruction,
        Treadmill,
        Jeep,
        EggGun,
        Player,
        FreezeGun
    }

    public enum ModeType
    {
        CAREERMODE,
        FREEMODE,
        KILLERMODE
    }

}
