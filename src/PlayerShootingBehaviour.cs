/*
 * Reacts to what this player's shots and grenades hit. HitEffects switches on the exact tag of the
 * struck collider. For most tags it plays a sound state, adds physics and a push, spawns sparks
 * unless the grenade flag is set, and reports quest and level progress through singletons. It
 * grants XP only when this object is UserPrefs.LocalPlayer, then untags the object and usually
 * starts a respawn coroutine on Refrences. ShootingBehaviour routes damage to a HealthController,
 * but only on the Photon owner. Start must run first, because PV, the animator and
 * playerController are cached there and used by every hit path.
 */
using UnityEngine;
using Photon.Pun;
using Behavior_Tree;
using GameBrains.Schema;
using System.Collections;
using GameBrains.Schemas;
using System;
using System.Collections.Generic;

public class PlayerShootingBehaviour : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used only for its Fullblack material, which the Fuel_Machine, Container
    /// and Dumpster branches put on the struck object.
    /// </summary>
    PlayerController playerController;
    #region Variables
    /// <summary>
    /// Written only in the Fuel_Machine branch; it keeps the last body pushed there and is not read
    /// anywhere else.
    /// </summary>
    Rigidbody tempRigidbody;
    /// <summary>
    /// Although serialized, Start overwrites it with GetComponent&lt;Animator&gt;(), so after Start
    /// only the Animator on this same GameObject is driven, by both the Dumpster trigger and the
    /// Death bool.
    /// </summary>
    [SerializeField] Animator playerAnimator;
    /// <summary>
    /// Photon view of this object; IsMine decides who applies damage and, in multiplayer, who runs
    /// car destruction.
    /// </summary>
    PhotonView PV;
    /// <summary>
    /// Cooldown gate for the Player tag case; DelayInDeathAnimation holds it false for two seconds
    /// after each accepted Player hit.
    /// </summary>
    public bool canPlayDeathAnimation;
    #endregion

    #region Unity Callbacks
    /// <summary>
    /// Caches components in Start rather than Awake, so a hit delivered before this object's first
    /// frame would find PV and playerController still null.
    /// </summary>
    void Start()
    {
        PV = GetComponent<PhotonView>();
        playerAnimator = GetComponent<Animator>();
        playerController = GetComponent<PlayerController>();
        // Starts true so the first Player hit after spawning can play its animation.
        canPlayDeathAnimation = true;
    }
    /// <summary>
    /// Cooldown coroutine: it clears the flag at once, waits the given scaled seconds and restores
    /// it. HitEffects passes 2, so a Player hit at t=0 is accepted and another at t=1.5 is skipped.
    /// The trailing yield only ends the coroutine a frame later and does not change the flag.
    /// </summary>
    IEnumerator DelayInDeathAnimation(float wait)
    {
        canPlayDeathAnimation = false;
        yield return new WaitForSeconds(wait);
        canPlayDeathAnimation = true;
        yield return null;
    }
    #endregion

    #region Custom Functions
    /// <summary>
    /// Applies DecrementVal to the HealthController found on the parent of humanObj's transform, so
    /// humanObj must have a parent carrying that component. On copies this client does not own, the
    /// method only logs.
    /// </summary>
    public void ShootingBehaviour(GameObject humanObj, float DecrementVal)
    {
        Debug.Log("inside death");
     
        // Restricting damage to the owning view means each copy of this script across the network
        // applies the hit at most once, from its owner.
        if (PV.IsMine)
        {
            humanObj.transform.parent.GetComponent<HealthController>().DecreaseHealth(DecrementVal);
        }

    }
    /// <summary>
    /// GetComponentsInChildren&lt;Transform&gt;(true) returns go's own transform plus every
    /// descendant, inactive ones included, so the whole hierarchy ends on layerNumber.
    /// </summary>
    public static void SetLayerRecursively(GameObject go, int layerNumber)
    {
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) //Getting All The Transforms
        {
            trans.gameObject.layer = layerNumber; //Setting Required Layer
        }
    }
    /// <summary>
    /// A null collider does nothing, and a tag with no matching case also does nothing. EffectPos
    /// is used only as the spot for sparks. isGernade only suppresses sparks in the branches that
    /// check it; scoring, XP and physics still happen.
    /// </summary>
    public void HitEffects(Collider _collider, Vector3 EffectPos, bool isGernade)
    {
        if (_collider)
        {
            // Position and rotation are captured before any push or delayed Destroy, so the
            // respawn coroutines receive the object's original placement.
            Vector3 targetPos = _collider.transform.position;
            Quaternion targetRotation = _collider.transform.rotation;
            // Most branches set the tag to "Untagged", so a second hit on the same object matches
            // no case and cannot score twice. Player, Ball, Car, MovingCar and unmatched Props
            // names keep their tag. Train gets its tag back after 30 seconds.
            switch (_collider.gameObject.tag)
            {
                case "Player":
                    // Both the shared Refrences.Instance.AnimationPlayCheck and this component's
                    // cooldown flag must allow it. The animation runs on this shooter's own
                    // animator or ragdoll, not on the struck collider. The cooldown starts first,
                    // so the flag is already false while the animation begins.
                    if (!Refrences.Instance.AnimationPlayCheck && canPlayDeathAnimation)
                    {
                        StartCoroutine(DelayInDeathAnimation(2));
                        PlayerCollisionAnimation();
                    }
                    break;

                // Pole hits always report Constants.Rewards.fence to LevelCompleteCheckUp; the
                // name check below picks only the text, quest, XP amount and respawn prefab.
                case "Pole":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    _collider.gameObject.tag = "Untagged";
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.fence);
                    // string.Contains is ordinal and case-sensitive, so only names containing
                    // exactly "Signal" go down the traffic-pole path; every other Pole is treated
                    // as a simple pole.
                    if (_collider.gameObject.name.Contains("Signal"))
                    {
                        Refrences.Instance.DestroyObjectTextAndAnimation("Traffic Disturbance");
                        QuestSystem.Instance.CheckQuest("TrafficPoles");
                        // XP goes only to the local player's instance, while quest, level and text
                        // calls run on every instance that processes the hit.
                        if (this.gameObject == UserPrefs.LocalPlayer)
                        {
                            EventHandler.Instance.XpBarReward(Constants.Rewards.trafficPole);
                        }
                        // Respawns a TrafficPole prefab at the captured placement; the struck pole
                        // itself is not destroyed here.
                        StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.TrafficPole, Variables.GameObjectType.nonMoveableObjects));
                    }
                    else
                    {
                        Refrences.Instance.DestroyObjectTextAndAnimation("Why Light Pole?");
                        QuestSystem.Instance.CheckQuest("SimplePole");
                        if (this.gameObject == UserPrefs.LocalPlayer)
                        {
                            EventHandler.Instance.XpBarReward(Constants.Rewards.simplePole);
                        }
                        StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.SimplePole, Variables.GameObjectType.nonMoveableObjects));
                    }

                    break;

                // Same sequence as Pole but with a single prefab, the "TrafficCone" quest key and
                // the smallProps reward for both XP and level progress.
                case "VLC":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    Refrences.Instance.DestroyObjectTextAndAnimation("Follow Traffic Rules");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.smallProps);
                    }
                    _collider.gameObject.tag = "Untagged";
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.VLC, Variables.GameObjectType.nonMoveableObjects));
                    QuestSystem.Instance.CheckQuest("TrafficCone");
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    break;

                // Mirrors the VLC branch step for step, with the FireHydrant prefab and the
                // "Hydrant" quest key.
                case "FireHydrant":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    Refrences.Instance.DestroyObjectTextAndAnimation("Water Wastage? Why");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.smallProps);
                    }
                    _collider.gameObject.tag = "Untagged";
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.FireHydrant, Variables.GameObjectType.nonMoveableObjects));
                    QuestSystem.Instance.CheckQuest("Hydrant");
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    break;
                // The hit sound plays for every Props object, but only three name substrings get
                // further handling. The checks run in order, so a name matching both
                // "RotaingJhoola" and "Hanging" takes the first branch.
                case "Props":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    if (_collider.gameObject.name.Contains("RotaingJhoola"))
                    {
                        AddRigidbody(_collider);
                        if (!isGernade)
                        {
                            SparksEffect(EffectPos);
                        }
                        Refrences.Instance.DestroyObjectTextAndAnimation("Why? Childern Play Area");
                        QuestSystem.Instance.CheckQuest("RotatingSwing");
                        if (this.gameObject == UserPrefs.LocalPlayer)
                        {
                            EventHandler.Instance.XpBarReward(Constants.Rewards.jhoola);
                        }
                        // The struck object is destroyed after Constants.destroyTime. The respawn
                        // coroutine runs on this component with the captured placement, so it does
                        // not depend on the destroyed object.
                        Destroy(_collider.gameObject, Constants.destroyTime);
                        _collider.gameObject.tag = "Untagged";
                        StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.RotatingSwing, Variables.GameObjectType.nonMoveableObjects));
                        Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    }
                    else if (_collider.gameObject.name.Contains("Hanging"))
                    {
                        AddRigidbody(_collider);
                        if (!isGernade)
                        {
                            SparksEffect(EffectPos);
                        }
                        Refrences.Instance.DestroyObjectTextAndAnimation("Oh No its For Kids");
                        if (this.gameObject == UserPrefs.LocalPlayer)
                        {
                            EventHandler.Instance.XpBarReward(Constants.Rewards.jhoola);
                        }
                        Destroy(_collider.gameObject, Constants.destroyTime);
                        _collider.gameObject.tag = "Untagged";
                        StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.KidsSwing, Variables.GameObjectType.nonMoveableObjects));
                        Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    }
                    else if (_collider.gameObject.name.Contains("Wooden_Fence"))
                    {
                        // This branch starts no respawn; untagging makes the fence score once.
                        AddRigidbody(_collider);
                        _collider.gameObject.tag = "Untagged";
                        Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                        if (this.gameObject == UserPrefs.LocalPlayer)
                        {
                            EventHandler.Instance.XpBarReward(Constants.Rewards.jhoola);
                        }
                        // Adds a tiny extra impulse of 0.001 along this player's forward on top of
                        // the 20 already applied by AddRigidbody.
                        _collider.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * 0.001f, ForceMode.Impulse);
                    }
                    break;
                
                // Along with Fuel_Machine and Train, this is one of three branches that also calls
                // TargetLeftTextVariations after reporting level progress.
                case "WaterTank":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    QuestSystem.Instance.CheckQuest("WaterTank");
                    Refrences.Instance.DestroyObjectTextAndAnimation("Do not Waste Water");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.waterTanker);
                    }
                    _collider.gameObject.tag = "Untagged";
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.WaterTanker, Variables.GameObjectType.nonMoveableObjects));
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.waterTanker);
                    EventHandler.Instance.TargetLeftTextVariations();
                    break;
                
                // Uses the EXPLOSION sound state and never spawns sparks, whatever isGernade says.
                // It spawns an explosion prefab at the object, destroys it after destroyTime and
                // starts no respawn.
                case "Fuel_Machine":
                    GameManager.Instance.ChangeState(GameManager.SoundState.EXPLOSION);
                    AddRigidbody(_collider);
                    QuestSystem.Instance.CheckQuest("GasStation");
                    Refrences.Instance.DestroyObjectTextAndAnimation("Fuel Pump Ruined");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.fuel_machine);
                    }
                    // Swaps in playerController.Fullblack, so this object and playerController must
                    // share the same renderer setup.
                    _collider.gameObject.GetComponent<MeshRenderer>().material = playerController.Fullblack;
                    Instantiate(Refrences.Instance.simple_Explosion, _collider.gameObject.transform.position, Quaternion.identity);
                    _collider.gameObject.tag = "Untagged";
                    // Fetches the body AddRigidbody just attached and sets isKinematic false so
                    // the two 0.01 impulses, forward and up, act on it.
                    tempRigidbody = _collider.gameObject.GetComponent<Rigidbody>();
                    tempRigidbody.isKinematic = false;
                    tempRigidbody.AddForce(this.transform.forward * 0.01f, ForceMode.Impulse);
                    tempRigidbody.AddForce(this.transform.up * 0.01f, ForceMode.Impulse);
                    Destroy(_collider.gameObject, Constants.destroyTime);
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.fuel_machine);
                    EventHandler.Instance.TargetLeftTextVariations();
                    break;
                case "Fence":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    Refrences.Instance.DestroyObjectTextAndAnimation("Boundary Compromised");
                    _collider.gameObject.tag = "Untagged";
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.fence);
                    }
                    QuestSystem.Instance.CheckQuest("Fence");
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.fence);
                    break;

                // Unlike the neighbouring branches it does not call AddRigidbody, so the Container
                // must already carry a Rigidbody for the two 0.03 impulses. It is destroyed after
                // a fixed 5 seconds with no respawn.
                case "Container":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    Refrences.Instance.DestroyObjectTextAndAnimation("Cointainer demolished");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.container);
                    }
                    QuestSystem.Instance.CheckQuest("Container");
                    _collider.gameObject.tag = "Untagged";
                    _collider.gameObject.GetComponent<MeshRenderer>().material = playerController.Fullblack;
                    _collider.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * 0.03f, ForceMode.Impulse);
                    _collider.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.up * 0.03f, ForceMode.Impulse);
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    Destroy(_collider.gameObject, 5f);
                    break;

                // Relies on the pin's own Rigidbody and only turns off isKinematic, so it falls
                // under gravity and contact without any impulse. There is no XP call and no
                // respawn.
                case "BowlingPin":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    _collider.gameObject.tag = "Untagged";
                    _collider.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    QuestSystem.Instance.CheckQuest("BowlingPin");
                    Refrences.Instance.DestroyObjectTextAndAnimation("Yeah! Bowling Pins");
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.bolwingPin);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    break;

                // Adds a 0.5 forward impulse after AddRigidbody's 20, blackens the mesh and fires
                // the "RunningAttack" trigger on this player's animator as well as respawning a
                // Dumpster prefab.
                case "Dumpster":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    _collider.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * 0.5f, ForceMode.Impulse);
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.smallProps);
                    }
                    _collider.gameObject.GetComponent<MeshRenderer>().material = playerController.Fullblack;
                    _collider.gameObject.tag = "Untagged";
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.Dumpster, Variables.GameObjectType.nonMoveableObjects));
                    playerAnimator.SetTrigger("RunningAttack");
                    QuestSystem.Instance.CheckQuest("Dumpster");
                    Refrences.Instance.DestroyObjectTextAndAnimation("New Dumpster Needed");
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    break;

                // Here LevelCompleteCheckUp runs before the sound and physics, unlike most
                // branches; the remaining sequence matches the other respawning props.
                case "Bench":
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    QuestSystem.Instance.CheckQuest("Bench");
                    Refrences.Instance.DestroyObjectTextAndAnimation("No Sitting Place");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.smallProps);
                    }
                    _collider.gameObject.tag = "Untagged";
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.Bench, Variables.GameObjectType.nonMoveableObjects));
                    break;

                // Follows the Bench pattern, with level progress reported first and respawn
                // through the Trashcan prefab.
                case "Trashcan":
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.smallProps);
                    }
                    _collider.gameObject.tag = "Untagged";
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.Trashcan, Variables.GameObjectType.nonMoveableObjects));
                    QuestSystem.Instance.CheckQuest("Trashcan");
                    Refrences.Instance.DestroyObjectTextAndAnimation("There Goes Trashcan");
                    break;

                // Only sound and push: the ball receives 20 plus 2 forward impulse. It stays
                // tagged "Ball", so every later hit pushes it again without scoring.
                case "Ball":
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    _collider.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * 2f, ForceMode.Impulse);
                    break;

                // Same respawning-prop sequence, using the BrilaroBoard prefab and the "BillBoard"
                // quest key.
                case "BrilaroBoard":
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    AddRigidbody(_collider);
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    Refrences.Instance.DestroyObjectTextAndAnimation("Bill Board Destroyed");
                    QuestSystem.Instance.CheckQuest("BillBoard");
                    _collider.gameObject.tag = "Untagged";
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.smallProps);
                    }
                    StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.BrilaroBoard, Variables.GameObjectType.nonMoveableObjects));
                    break;

                // A name containing "Football" selects the FootballPole prefab and quest; any
                // other Goal is handled as a basketball pole.
                case "Goal":
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.smallProps);
                    GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
                    _collider.gameObject.tag = "Untagged";
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.goals);
                    }
                    if (!isGernade)
                    {
                        SparksEffect(EffectPos);
                    }
                    if (_collider.gameObject.name.Contains("Football"))
                    {
                        StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.FootballPole, Variables.GameObjectType.nonMoveableObjects));
                        QuestSystem.Instance.CheckQuest("Football");
                        Refrences.Instance.DestroyObjectTextAndAnimation("FootballPole Shattered");
                    }
                    else
                    {
                        StartCoroutine(Refrences.Instance.RepositioningOfObjects(targetPos, targetRotation, Refrences.Instance.BasketballPole, Variables.GameObjectType.nonMoveableObjects));
                        QuestSystem.Instance.CheckQuest("Basketball");
                        Refrences.Instance.DestroyObjectTextAndAnimation("Basketball Pole Vanished");
                    }
                    break;

                // On the first hit it attaches a CarPhysics set to DestroyAble and Static, and
                // later hits reuse it. Every instance attaches the component, but
                // DestroyShootingAttack runs only on the owner in multiplayer, or always when not
                // in multiplayer mode.
                case "Car":
                    CarPhysics staticCarPhysics = _collider.GetComponent<CarPhysics>();
                    if (staticCarPhysics == null)
                    {
                        staticCarPhysics = _collider.gameObject.AddComponent<CarPhysics>();
                        staticCarPhysics.carType = CarPhysics.CarType.DestroyAble;
                        staticCarPhysics.motion = CarPhysics.CarMotion.Static;
                   }
                    if (staticCarPhysics)
                    {
                        if (PV.IsMine || !UserPrefs.isMultiplayerMode)
                           staticCarPhysics.DestroyShootingAttack(_collider, transform);
                    }
                    break;

                // Same as Car, except a lazily added CarPhysics is configured as MoveAble.
                case "MovingCar":
                    CarPhysics movingCarPhysics = _collider.GetComponent<CarPhysics>();
                    if (movingCarPhysics == null)
                    {
                        movingCarPhysics = _collider.gameObject.AddComponent<CarPhysics>();
                        movingCarPhysics.carType = CarPhysics.CarType.DestroyAble;
                        movingCarPhysics.motion = CarPhysics.CarMotion.MoveAble;
                    }
                    if (movingCarPhysics)
                    {
                        if (PV.IsMine || !UserPrefs.isMultiplayerMode)
                            movingCarPhysics.DestroyShootingAttack(_collider, transform);
                    }
                    break;

                // No sound state is set for trains. It hands the train from TrainController to
                // physics and RotateObject, and CancalConstantForce on Refrences handles the
                // launch force. RepositionTrain restores the train later.
                case "Train":
                    QuestSystem.Instance.CheckQuest("Train");
                    if (this.gameObject == UserPrefs.LocalPlayer)
                    {
                        EventHandler.Instance.XpBarReward(Constants.Rewards.train);
                    }
                    _collider.gameObject.GetComponent<TrainController>().enabled = false;
                    // The integer overload of Random.Range excludes its maximum, so forward is 60
                    // to 99 and up is 160 to 219. For example, 80 and 200 give force = forward*80
                    // + up*200 in this player's frame.
                    _collider.gameObject.GetComponent<ConstantForce>().force = transform.forward * (UnityEngine.Random.Range(60, 100)) + transform.up * (UnityEngine.Random.Range(160, 220));
                    _collider.gameObject.GetComponent<RotateObject>().enabled = true;
                    _collider.gameObject.tag = "Untagged";
                    Refrences.Instance.DestroyObjectTextAndAnimation("Train Wreck");
                    StartCoroutine(Refrences.Instance.CancalConstantForce(_collider));
                    StartCoroutine(RepositionTrain(_collider));
                    Refrences.Instance.LevelCompleteCheckUp(Constants.Rewards.train);
                    EventHandler.Instance.TargetLeftTextVariations();
                    break;
            }
        }
    }
    /// <summary>
    /// After 30 scaled seconds it restores the "Train" tag so the train can be hit again, resets
    /// rotation, sets index to 0 and startPosition, and re-enables the controller. The coroutine
    /// runs on this component, so it only completes while this GameObject stays active.
    /// </summary>
    IEnumerator RepositionTrain(Collider collide)
    {
        yield return new WaitForSeconds(30);
        collide.gameObject.tag = "Train";
        collide.transform.rotation = Quaternion.identity;
        TrainController trainController = collide.gameObject.GetComponent<TrainController>();
        trainController.index = 0;
        trainController.transform.position = trainController.startPosition;
        trainController.enabled = true;
    }
    /// <summary>
    /// Gives the struck object physics and an impulse of 20 along this player's forward. Several
    /// callers then use GetComponent&lt;Rigidbody&gt;() to reach the same body for extra impulses.
    /// </summary>
    private void AddRigidbody(Collider collide)
    {
        collide.gameObject.AddComponent<Rigidbody>();
        collide.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * 20f, ForceMode.Impulse);//to add forward backward force
    }
    /// <summary>
    /// Spawns the shared sparks prefab at the hit point with no rotation and no parent.
    /// </summary>
    void SparksEffect(Vector3 targetPos)
    {
        Instantiate(Refrences.Instance.sparksEffect, targetPos, Quaternion.identity);
    }
    #endregion

    #region player Methods
    /// <summary>
    /// The static PlayerRegdoll.enableRagDoll flag chooses the response: a 2.5 second ragdoll
    /// through the singleton, or the "Death" bool on this object's animator, which nothing in this
    /// class sets back to false.
    /// </summary>
    public void PlayerCollisionAnimation()
    {
        if (PlayerRegdoll.enableRagDoll)
        {
            PlayerRegdoll.Instance.EnableRagDoll(2.5f);
        }
        else
        {
            playerAnimator.SetBool("Death", true);
        }
    }
    #endregion
}
