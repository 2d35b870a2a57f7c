/*
 * String constants naming GameObject tags, so scripts can find or compare tagged objects through
 * one shared spelling instead of scattered literals. Unity matches tags by exact, case-sensitive
 * text, so each value, not the constant's name, must equal a tag defined in the project. Several
 * names differ in case or spelling from their values. The class holds only constants, with no
 * state or methods.
 */
using UnityEngine;

public class Tags
{
    public const string TapdaqUIManager = "TapdaqUIManager";

    /// <summary>
    /// The value is "AiPlayer", not "AIPlayer"; only the string matters when a tag is compared.
    /// </summary>
    public const string AIPlayer = "AiPlayer";

    /// <summary>
    /// Generic gun booster tag. Each gun type below has its own booster tag with a different
    /// string, so a check against GunBooster alone will not match those.
    /// </summary>
    public const string GunBooster = "GunBooster";

    public const string BubbleGunBooster = "BubbleGunBooster";
    public const string CanonGunBooster = "CanonGunBooster";
    public const string DungGunBooster = "DungGunBooster";
    public const string EggGunBooster = "EggGunBooster";
    public const string ElectricGunBooster = "ElectricGunBooster";
    public const string FreezeGunBooster = "FreezeGunBooster";
    public const string MiniGunBooster = "MiniGunBooster";
    public const string GernadeBooster = "GernadeBooster";

    public const string Bullet = "Bullet";
    public const string Dung = "Dung";
    public const string Egg = "Egg";
    public const string Canon = "Canon";
    public const string Bubble = "Bubble";
    public const string EggPieces = "EggPieces";
    public const string colorBall = "colorBall";

    public const string WaterSwim = "WaterSwim";
    public const string joystick = "Joystick";
    public const string referrer = "Referrer";
    /// <summary>
    /// MainCamera, Player and Untagged are tags Unity defines by default; the other values must be
    /// added to the project's tag list.
    /// </summary>
    public const string mainCamera = "MainCamera";

    public const string player = "Player";

    /// <summary>
    /// Same value as DefaultPosition further down, so both constants name one tag.
    /// </summary>
    public const string defaultPosition = "DefaultPosition";

    public const string Hud = "Hud";
    /// <summary>
    /// Holds the same string as Constants.MenuPlayers.
    /// </summary>
    public const string MenuPlayers = "MenuPlayers";

    public const string PlayerSelectionMenu = "PlayerSelectionMenu";

    /// <summary>
    /// The value ends in "Thankyou" with a lowercase y, unlike the constant name.
    /// </summary>
    public const string levelThankYou = "LevelThankyou";
    public const string levelSelectionMenu = "LevelSelectionMenu";
    public const string jumpObstacle = "JumpObstacle";
    public const string tutorial = "Tutorial";

    public const string manager = "Manager";

    public const string TweetField = "TweetField";
    /// <summary>
    /// The value ends in "Popup" with a lowercase p, unlike the constant name.
    /// </summary>
    public const string TweetPopUp = "TweetPopup";
    public const string lockedLevelSkip = "LockedLevelSkip";
    public const string spawnPositions = "spawnPositions";
    public const string DefaultPosition = "DefaultPosition";

    public const string Untagged = "Untagged";
    public const string BrilaroBoard = "BrilaroBoard";
    public const string FinishLineEffect = "FinishLineEffect";
    /// <summary>
    /// Lowercase "water", a tag distinct from "WaterSwim" and "WaterTank".
    /// </summary>
    public const string Water = "water";
    public const string InnerWall = "InnerWall";
    public const string OuterWall = "OuterWall";
    public const string MapTriggers = "MapTriggers";

    public const string Hurdle = "Hurdle";

    public const string AdNotAvailable = "AdNotAvailable";
    public const string TotalCoins = "TotalCoins";
    /// <summary>
    /// The same "MainMenu" text that VideoAdConfirmation passes to FindWithTag to locate the mode
    /// selection component.
    /// </summary>
    public const string MainMenu = "MainMenu";
    public const string LevelObjective = "LevelObjective";
    public const string LevelOutOfCoins = "LevelOutOfCoins";
    public const string LevelFail = "LevelFail";
    public const string LevelComplete = "LevelComplete";
    public const string InAppMessage = "InAppMessage";

    public const string Ball = "Ball";
    public const string BowlingPin = "BowlingPin";
    public const string FireHydrant = "FireHydrant";
    public const string VLC = "VLC";
    public const string DragonPickUpTrigger = "DragonPickUpTrigger";
    public const string Bench = "Bench";

    public const string ground = "ground";
    public const string mountain = "mountain";
    public const string Walls = "Walls";
    public const string House = "House";
    public const string WoodenBox = "WoodenBox";
    public const string Dumpster = "Dumpster";

    public const string PurchaseConfirmation = "PurchaseConfirmation";

    public const string AvoidTouch = "AvoidTouch";

    public const string TargetIcon = "TargetIcon";

    public const string PlayerHitCollider = "PlayerHitCollider";

    public const string PlayerCenterPosition = "PlayerCenterPosition";

    public const string CastleGround = "CastleGround";

    public const string OutOfCoinsMenu = "OutOfCoinsMenu";

    public const string Seat = "Seat";

    public const string Fuel_Machine = "Fuel_Machine";
    public const string Container = "Container";
    public const string RagdollHuman = "RagdollHuman";
    public const string Fence = "Fence";
    public const string Train = "Train";

    public const string PerformenceTrigger = "PerformenceTrigger";
    /// <summary>
    /// A tag string, unrelated to the nested Constants.Levels index class despite sharing its name.
    /// </summary>
    public const string Levels = "Levels";
    public const string AttackTransform = "AttackTransform";
    public const string Trampoline = "Trampoline";
    public const string Pole = "Pole";
    public const string Props = "Props";
    public const string Ladder = "Ladder";
    public const string LadderTop = "LadderTop";
    public const string Car = "Car";
    public const string Goal = "Goal";
    public const string Trashcan = "Trashcan";
    public const string BuildingExitTrigger = "BuildingExitTrigger";
    public const string Building = "Building";
    public const string MovingCar = "MovingCar";
    public const string WaterTank = "WaterTank";
    public const string HumanAI = "HumanAI";
    public const string DriveTrigger = "DriveTrigger";
    public const string Ragdoll = "Ragdoll";
    public const string BehaveAsPlayer = "BehaveAsPlayer";
    /// <summary>
    /// Distinct from PerformenceTrigger above; the two values differ in spelling, so they are two
    /// separate tags.
    /// </summary>
    public const string PerfromanceOptimizationTrigger = "PerfromanceOptimizationTrigger";
    public const string JetpackBooster = "JetpackBooster";
    public const string RocketBooster = "RocketBooster";
    public const string SucideBooster = "SucideBooster";
    public const string Catapult = "Catapult";

    public const string Jeep = "Jeep";
    public const string Tractor = "Tractor";
    public const string TriggerToSlide = "TriggerToSlide";
    public const string SoundManager = "SoundManager";

    public const string leaderBoard = "LeaderBoard";
    public const string CrossPromotionAdOverall = "CrossPromotionAdOverall";

}
