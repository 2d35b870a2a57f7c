/*
 * Builds the gameplay scene in code, object by object. BuildGameplay runs the steps in a fixed
 * order: the player goat with its components and child objects, the following camera, the
 * managers, the HUD, the references holder and then the world. BuildHud returns its EventHandler
 * so that BuildReferences can copy the joystick from it. Props are laid out from PropRow, which
 * RegisterPrefabs also reads, so the placed row and the loadable prefabs share the same name and
 * tag pairs. Prop, Human and Vehicle each build one repeated object shape wherever it is needed.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The gameplay scene (Constants.SCENE_EPISODE1). The player stands at the origin facing +z with
/// nothing in front; props stand in a row at z = 10, one every 5 units from x = 10 (see README).
/// Layers: 9 buildings, 10 humans, 17 cars; the hook grapples all three.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Each row holds a prop name and its tag. Column 0 names the object, its material and its
    /// Props/ prefab path, and column 1 is its tag. Row i is placed at x = 10 + 5i, z = 10, so the
    /// 16 rows run from x = 10 (LightPole) to x = 85 (FootballGoal).
    /// </summary>
    public static readonly string[,] PropRow =
    {
        { "LightPole", "Pole" }, { "SignalPole", "Pole" }, { "TrafficCone", "VLC" }, { "Hydrant", "FireHydrant" },
        { "RotaingJhoola", "Props" }, { "WaterTank", "WaterTank" }, { "FuelMachine", "Fuel_Machine" }, { "Fence", "Fence" },
        { "Container", "Container" }, { "BowlingPin", "BowlingPin" }, { "Dumpster", "Dumpster" }, { "Bench", "Bench" },
        { "Trashcan", "Trashcan" }, { "Ball", "Ball" }, { "BrilaroBoard", "BrilaroBoard" }, { "FootballGoal", "Goal" },
    };

    /// <summary>
    /// The multiplayer branch joins a room only when not already in one, and it does this before
    /// the player and its PhotonView are created.
    /// </summary>
    static void BuildGameplay()
    {
        // Online mode: the lobby is not rebuilt; the player enters the offline room under its nickname
        // (set PhotonNetwork.LocalPlayer.NickName PlayerIndex<n>), which the player's view owns.
        if (UserPrefs.isMultiplayerMode && !PhotonNetwork.InRoom)
            PhotonNetwork.JoinOfflineRoom(PhotonNetwork.LocalPlayer.NickName);
        BuildPlayer();
        BuildCamera();
        Obj("Manager", null, "Manager", typeof(GameOverManager), typeof(PauseResume));
        SubMenu();
        var device = Obj("DeviceCheck").AddComponent<DeviceSpecificationCheck>();
        device.memorySize = new[] { 1024, 2048, 3072, 4096, 6144 };
        // BuildHud hands back its EventHandler because BuildReferences reads hud.joyStick. If
        // these two calls were swapped, there would be no HUD to read the joystick from.
        EventHandler hud = BuildHud();
        BuildReferences(hud);
        BuildWorld();
    }

    /// <summary>
    /// Creates the goat tagged Player. Each controller's references are set here to child objects
    /// made in the same method, so the wiring is complete before any component runs.
    /// </summary>
    static void BuildPlayer()
    {
        GameObject player = Obj("Goat", null, "Player", typeof(PhotonView), typeof(Rigidbody), typeof(Animator),
            typeof(AudioSource), typeof(LineRenderer), typeof(FS_ShadowSimple));
        // The capsule is centred at y 0.5 with height 2, so it spans y = -0.5 to 1.5 around the
        // goat's pivot, with a radius of 0.5.
        var capsule = player.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 0.5f, 0);
        capsule.height = 2;
        capsule.radius = 0.5f;
        player.AddComponent<PlayerStats>();
        player.AddComponent<AnimationController>();
        var weapons = player.AddComponent<PlayerWeaponsController>();
        var shooting = player.AddComponent<ShootingController>();
        player.AddComponent<PlayerShootingBehaviour>();
        var grenades = player.AddComponent<GernadeThrower>();
        var grapple = player.AddComponent<GrappleManager>();
        var hook = player.AddComponent<GrapplingHook>();
        player.AddComponent<PlayerRegdoll>();
        var controller = player.AddComponent<PlayerController>();
        var spawner = player.AddComponent<PlayerSpawner>();

        Transform t = player.transform;
        // The ground probe is a flat 1 × 0.2 × 1 box under the goat.
        controller.ground = Obj("Ground", t);
        Box(controller.ground, 1, 0.2f, 1);
        controller.goatSpine = Obj("Spine", t);
        Box(controller.goatSpine, 0.5f, 0.5f, 1);
        // The camera follow target sits 1.5 units up, roughly at head height.
        controller.cameraFollowT = At(Obj("CameraFollow", t), 0, 1.5f, 0);
        controller.KickEffect = Obj("KickEffect", t);
        controller.Attackeffect1 = Obj("AttackEffect1", t);
        controller.Attackeffect2 = Obj("AttackEffect2", t);
        controller.WindEffect = Obj("WindEffect", t);
        controller.waterEffect = Obj("WaterEffect", t).AddComponent<ParticleSystem>();
        controller.DustEfect = Obj("DustEffect", t).AddComponent<ParticleSystem>();
        controller.JumpEffect = Obj("JumpEffect", t).AddComponent<ParticleSystem>();
        // Only a name is passed here. BuildWorld creates an object with exactly this name, so the
        // two strings must stay equal.
        controller.slidePathParentName = "SlidePath";
        controller.Fullblack = new Material("Fullblack");
        controller.colliderMaxCenter = new Vector3(0, 1, 0);
        controller.isControl = false;
        Obj("SlowMotionPoint", t);

        var body = Obj("Body", t).AddComponent<SkinnedMeshRenderer>();
        Transform head = Head(t);
        // Both the body and the head are listed in goatMesh, so anything applied to goatMesh
        // reaches both.
        controller.goatMesh = new[] { body.gameObject, head.gameObject };
        spawner._renderer = body;
        // The spawner and the weapons controller receive the same body renderer and the same head
        // transform.
        spawner.allMaterials = Skins();
        spawner.GoatHead = head;
        weapons.GoatHead = head;
        weapons.GoatRenderer = body;
        // The jetpack goat is a second body with its own renderer and a head named
        // JetpackGoatHead. It starts hidden.
        weapons.jetPackGoat = Obj("JetpackGoat", t);
        weapons.jetpackGoatRenderer = Obj("JetpackBody", weapons.jetPackGoat.transform).AddComponent<SkinnedMeshRenderer>();
        weapons.JetpackGoatHead = Head(weapons.jetPackGoat.transform, "JetpackGoatHead");
        weapons.jetPackGoat.SetActive(false);

        shooting.gun = Obj("Gun", t);
        shooting.gun.SetActive(false);
        // The shoot point is offset 1 up and 0.6 forward, just ahead of the goat's chest.
        shooting.shootPoint = At(Obj("ShootPoint", t), 0, 1, 0.6f).transform;

        // The grenade and its Smoke child both start inactive under their own parent, so showing
        // the grenade does not also show the smoke.
        Transform grenadeParent = Obj("GernadeParent", t).transform;
        grenades.Gernade = At(Obj("Gernade", grenadeParent), 0, 1.5f, 0.5f);
        Obj("Smoke", grenades.Gernade.transform).SetActive(false);
        grenades.Gernade.SetActive(false);

        grapple.RayShootinPoint = At(Obj("RayShootinPoint", t), 0, 1.5f, 0).transform;
        hook.GrapplingHand = Obj("GrapplingHand", t);
        // The mask sets bits 9, 10 and 17 (buildings, humans and cars): 512 + 1024 + 131072 =
        // 132608. Objects on any other layer are not grappled.
        hook.LayersToGraple = (1 << 9) | (1 << 10) | (1 << 17);
        // Grapple targets farther than 60 units away are out of reach.
        hook.GrapplingDistance = 60;

        var face = Obj("GoatFace", t);
        // Layer 2 is Unity's Ignore Raycast layer, so the face trigger stays out of default
        // raycasts.
        face.layer = 2;
        // The trigger box is 1 × 1 × 1, centred at y 1 and z 0.8, so it sits in front of the goat
        // at head height.
        Box(face, 1, 1, 1, true).center = new Vector3(0, 1, 0.8f);
        face.AddComponent<GoatFaceTrigger>();
    }

    /// <summary>
    /// The camera starts at (0, 3, -8), which is behind and above the player at the origin facing
    /// +z.
    /// </summary>
    static void BuildCamera()
    {
        GameObject camera = At(Obj("Main Camera", null, "MainCamera", typeof(Camera), typeof(TouchCamera), typeof(ShakeCamera)), 0, 3, -8);
        var follow = camera.AddComponent<SmoothFollow>();
        // Three far-plane distances, ascending, are available to the follower.
        follow.cameraFarPlaneRange = new[] { 300, 500, 800 };
        // The follower keeps 8.38 units back and 1.92 up. Its rotation damps faster (3) than its
        // height (2).
        follow.distance = 8.38f;
        follow.height = 1.92f;
        follow.rotationDamping = 3;
        follow.heightDamping = 2;
        // The vehicle camera is added but disabled, so SmoothFollow is the enabled follower at
        // start.
        camera.AddComponent<VehicleCameraController>().enabled = false;
        Obj("Crosshair", camera.transform).SetActive(false);
    }

    /// <summary>
    /// Builds the HUD canvas with an EventHandler and a TutorialManager on it and sets every
    /// reference the EventHandler uses. Buttons that depend on context, and all the tips, start
    /// hidden. The EventHandler is returned.
    /// </summary>
    static EventHandler BuildHud()
    {
        GameObject hud = Obj("Hud", null, "Hud", typeof(CanvasGroup));
        Transform h = hud.transform;
        var events = hud.AddComponent<EventHandler>();
        var tutorial = hud.AddComponent<TutorialManager>();
        Transform buttons = Obj("Buttons", h).transform;

        events.joyStick = Obj("Joystick", h).AddComponent<ETCJoystick>();
        events.alertImagesParent = Obj("AlertImages", h, null, typeof(Animator));
        // Creates three alert images, Alert0 to Alert2, under the animated alert parent.
        for (int i = 0; i < 3; i++)
            Picture("Alert" + i, events.alertImagesParent.transform);
        events.GunName = Label("GunName", h);
        events.GunName.gameObject.AddComponent<Animator>();
        events.GunTimer = Obj("GunTimer", h);
        Label("Seconds", events.GunTimer.transform);
        events.GunTimer.SetActive(false);
        events.MiniMap = Obj("MiniMap", h);
        events.LoadingImage = Obj("LoadingImage", h);
        Picture("Background", events.LoadingImage.transform);
        Label("LoadingText", events.LoadingImage.transform, "Loading...");
        events.LoadingImage.SetActive(false);
        events.fullBloodScreen = Picture("BloodScreen", h).gameObject;
        events.questCompletedPopup = Obj("QuestCompleted", h);
        Label("QuestText", events.questCompletedPopup.transform);
        Press("OK", events.questCompletedPopup.transform);
        events.questCompletedPopup.SetActive(false);
        events.xpRewardPrefab = Obj("XpReward", h);
        events.xpForegeound = Picture("XpBar", events.xpRewardPrefab.transform);
        events.xpText = Label("XpText", events.xpRewardPrefab.transform);
        events.xpRewardPrefab.SetActive(false);
        events.throwButton = Press("Throw", buttons).gameObject;
        events.ferrisButton = Press("Ferris", buttons).gameObject;
        events.carDriveButton = Press("Drive", buttons).gameObject;
        events.carExitButton = Press("ExitCar", buttons).gameObject;
        events.AttachHumanButton = Press("Attach", buttons).gameObject;
        events.DeattachHumanButton = Press("Detach", buttons).gameObject;
        events.jetPackPickUpButton = Press("JetpackPickup", buttons).gameObject;
        events.rocketPickupButton = Press("RocketPickup", buttons).gameObject;
        events.sucidePickupButton = Press("SuicidePickup", buttons).gameObject;
        events.giftButton = Press("Gift", buttons).gameObject;
        events.AttackButton = Press("Attack", buttons).gameObject;
        events.JumpButton = Press("Jump", buttons).gameObject;
        events.HookBtn = Press("Hook", buttons).gameObject;
        // GernadeBtn and FireBtn keep the button components themselves rather than their objects.
        // This is why the hide list below adds .gameObject to them.
        events.GernadeBtn = Press("Grenade", buttons);
        events.FireBtn = Press("Fire", buttons);
        events.propertiesPanelButton = Press("PropertiesPanelButton", buttons).gameObject;
        events.questPanelButton = Press("QuestPanelButton", buttons).gameObject;
        // Hides the ten situational buttons. Attach, Attack, Jump, Hook, Gift and the two panel
        // buttons stay visible.
        foreach (GameObject hidden in new[] { events.carDriveButton, events.carExitButton, events.DeattachHumanButton, events.jetPackPickUpButton,
            events.rocketPickupButton, events.sucidePickupButton, events.GernadeBtn.gameObject, events.FireBtn.gameObject, events.throwButton, events.ferrisButton })
            hidden.SetActive(false);
        events.FadingImage = Picture("FadingImage", h).gameObject;
        events.FadingImage.SetActive(false);
        events.timeToCompleteLevelUI = Obj("KillerTime", h);
        events.timeToCompleteLevelText = Label("Seconds", events.timeToCompleteLevelUI.transform);
        events.carPopup = Obj("CarPopup", h);
        events.carPopup.SetActive(false);
        events.targetCountPrefab = Obj("TargetCount", h, null, typeof(RectTransform));
        events.xpCountPrefab = Obj("XpCount", h);
        events.scoreText = Label("Score", events.xpCountPrefab.transform);
        events.sucideJacket = Obj("SuicideJacket", h);
        events.sucideJacket.SetActive(false);
        events.PlayerCountObject = Obj("PlayerCount", h);
        events.PlayerInRoomText = Label("PlayersOnline", events.PlayerCountObject.transform);
        events.PlayerHealthObj = Obj("PlayerHealth", h);
        events.PlayerHealthBar = Picture("Bar", events.PlayerHealthObj.transform);
        events.destroyObjectText = Label("DestroyText", h);
        events.destroyObjectText.gameObject.AddComponent<Animator>();
        events.sucideCountDown = Label("Countdown", h);
        events.TargetsLeftText = Label("TargetsLeft", h);
        events.questPanel = Obj("QuestPanel", h);
        events.propertiesPanel = Obj("PropertiesPanel", h);
        // Lock0 to Lock4 and Skin0 to Skin4 are built under the same panel, so index i of each
        // array refers to the same skin slot.
        events.propertiesPanelGiftImages = Many(5, i => Picture("Lock" + i, events.propertiesPanel.transform));
        events.propertiesPanelButtons = Many(5, i => Press("Skin" + i, events.propertiesPanel.transform));
        events.lineRenderer = Obj("Rope", h).AddComponent<LineRenderer>();
        events.Loadingstrip = Picture("LoadingStrip", h);
        events.giftMenu = Obj("GiftMenu", h);
        events.ImageForGiftsInGiftMenu = Picture("GiftImage", events.giftMenu.transform);
        // Seven gift sprites, Gift0 to Gift6, supply the gift menu's image.
        events.giftSprites = Many(7, i => new Sprite("Gift" + i));
        events.GoatMaterial = Skins();

        Transform tips = Obj("Tutorial", h).transform;
        tutorial.JoystickTutorial = Obj("JoystickTip", tips);
        tutorial.Jump = Obj("JumpTip", tips);
        tutorial.FireTutorial = Obj("FireTip", tips);
        tutorial.Cameratutorial = Obj("CameraTip", tips);
        tutorial.GernadeTutorial = Obj("GrenadeTip", tips);
        tutorial.AttackTutorial = Obj("AttackTip", tips);
        tutorial.AimTutorial = Obj("AimTip", tips);
        tutorial.GrappleTutorial = Obj("GrappleTip", tips);
        tutorial.AimDisableTutorial = Obj("AimDisableTip", tips);
        // Iterating a Transform yields only its direct children, so this hides exactly the nine
        // tips created above.
        foreach (Transform tip in tips)
            tip.gameObject.SetActive(false);
        return events;
    }

    /// <summary>
    /// Fills the Refrences holder with the points canvas, the drink button, the blood image, the
    /// HUD joystick and prefabs loaded by path.
    /// </summary>
    static void BuildReferences(EventHandler hud)
    {
        var refs = Obj("Refrences").AddComponent<Refrences>();
        Transform r = refs.transform;
        refs.Canvas = Obj("PointsCanvas", r).AddComponent<CanvasGroup>();
        refs.pointsBarPrefab = Obj("PointsBar", refs.Canvas.transform);
        refs.pointsBarForeground = Picture("Fill", refs.pointsBarPrefab.transform);
        refs.targetCountText = Label("TargetText", refs.pointsBarPrefab.transform);
        refs.DrinkButton = Press("Drink", r).gameObject;
        refs.DrinkButton.SetActive(false);
        refs.PlayerBlood = Picture("PlayerBlood", r);
        // This is the same joystick object the HUD built, not a second one.
        refs.newjoyStick = hud.joyStick.gameObject;
        refs.Gernade_Explosion = Prefab("Effects/GrenadeExplosion");
        refs.sparksEffect = Prefab("Effects/Sparks");
        refs.simple_Explosion = Prefab("Effects/Explosion");
        refs.bloodEffect = Prefab("Effects/Blood");
        refs.SimplePole = Prefab("Props/LightPole");
        refs.TrafficPole = Prefab("Props/SignalPole");
        refs.VLC = Prefab("Props/TrafficCone");
        refs.FireHydrant = Prefab("Props/Hydrant");
        // RotatingSwing and KidsSwing load the same RotaingJhoola prefab. FootballPole and
        // BasketballPole likewise share FootballGoal.
        refs.RotatingSwing = Prefab("Props/RotaingJhoola");
        refs.KidsSwing = Prefab("Props/RotaingJhoola");
        refs.WaterTanker = Prefab("Props/WaterTank");
        refs.FuelMachines = Prefab("Props/FuelMachine");
        refs.Fence = Prefab("Props/Fence");
        refs.Dumpster = Prefab("Props/Dumpster");
        refs.Bench = Prefab("Props/Bench");
        refs.Trashcan = Prefab("Props/Trashcan");
        refs.BrilaroBoard = Prefab("Props/BrilaroBoard");
        refs.FootballPole = Prefab("Props/FootballGoal");
        refs.BasketballPole = Prefab("Props/FootballGoal");
        // The car list holds a single entry.
        refs.Cars = new[] { Prefab("Props/Car") };
    }

    /// <summary>
    /// Lays out the world around the origin. The prop row is ahead at z = 10, the interaction
    /// triggers are to the west, the building is behind, and the vehicles and the train are further
    /// out.
    /// </summary>
    static void BuildWorld()
    {
        var online = Obj("OnlineModeData").AddComponent<InstantiateOnlineModeData>();
        online.ragdollPrefabs = Many(5, i => Prefab("Ragdolls/GoatRagdoll" + i));
        // Kept across loads by MultiplayerSetting; the room and player info go with it.
        Obj("MultiplayerSetting", null, null, typeof(MultiplayerSetting), typeof(PhotonRoom), typeof(PlayerInfo));
        // The 1000 × 1 × 1000 box is centred at y -0.5, so its top face lies at y = 0, where every
        // placed object stands.
        At(Obj("Ground", null, "ground"), 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);

        // For example, row 3 (Hydrant) lands at x = 10 + 5 × 3 = 25.
        for (int i = 0; i < PropRow.GetLength(0); i++)
            At(Prop(PropRow[i, 0], PropRow[i, 1]), 10 + 5 * i, 0, 10);

        // A slide: its trigger at x = -30, three points ahead of it.
        At(Obj("SlideTrigger", null, "TriggerToSlide"), -30, 0, 0).AddComponent<BoxCollider>().isTrigger = true;
        // The slide points lie at x = -30, z = 4, 8 and 12, running ahead of the trigger at z = 0.
        Transform slide = Obj("SlidePath").transform;
        for (int i = 0; i < 3; i++)
            At(Obj("Point" + i, slide), -30, 0, 4 + 4 * i);

        // Each object's name equals its tag, and all nine triggers sit at (-50, 0, 0). They
        // overlap and can be paired with any other object by name.
        foreach (string tag in new[] { "water", "Ladder", "LadderTop", "Trampoline", "JetpackBooster", "RocketBooster", "SucideBooster", "GunBooster", "GernadeBooster" })
            At(Obj(tag, null, tag), -50, 0, 0).AddComponent<BoxCollider>().isTrigger = true;
        // The water bottle stands apart at x = -55 with a 1 × 1 × 1 trigger box.
        var drink = At(Obj("WaterBottle", null, null, typeof(GoatItemsToEat)), -55, 0, 0);
        Box(drink, 1, 1, 1, true);

        // Humans: the body collider (tag HumanAI) under a root holding the health.
        for (int i = 0; i < 2; i++)
            Human("Human" + i, -10 - 5 * i, 10);
        // The ragdoll has a solid 1 × 1 × 1 box and a Rigidbody, placed at (-60, 0, 3).
        var ragdoll = At(Obj("Ragdoll", null, "Ragdoll", typeof(Rigidbody)), -60, 0, 3);
        Box(ragdoll, 1, 1, 1);

        // The building is centred at y 10 with a 10 × 20 × 10 box, so it spans y 0 to 20 at z =
        // -40. Layer 9 makes it grappleable.
        var building = At(Obj("Building", null, "Building"), 0, 10, -40);
        building.layer = 9;
        Box(building, 10, 20, 10);

        // Parked car, moving car on its path, the jeep and the tractor.
        At(Instantiate("Props/Car"), -80, 0, 10);
        // The path parent is also given to the online data component.
        Transform paths = Obj("MovingCarsPaths").transform;
        online.MovingCarsPathParent = paths;
        Transform path = Obj("Path0", paths).transform;
        // i % 2 picks x and i / 2 picks z, giving (100, 40), (120, 40), (100, 60) and (120, 60), a
        // square with 20-unit sides.
        for (int i = 0; i < 4; i++)
            At(Obj("Point" + i, path), 100 + 20 * (i % 2), 0, 40 + 20 * (i / 2));
        // The moving car starts on Point0 of its path, at (100, 0, 40).
        GameObject moving = At(Obj("CarPath0", null, "MovingCar", typeof(PhotonView), typeof(MeshRenderer), typeof(Rigidbody)), 100, 0, 40);
        // Layer 17 puts the moving car inside the hook's mask.
        moving.layer = 17;
        Box(moving, 2, 1.5f, 4);
        moving.GetComponent<MeshRenderer>().material = new Material("CarPaint");
        moving.AddComponent<CarPhysics>().motion = CarPhysics.CarMotion.MoveAble;
        moving.AddComponent<CarControllerCartoon>();
        Obj("Wheel", moving.transform, null, typeof(WheelRotate));

        // The jeep and the tractor stand 10 units apart at z = -20.
        Vehicle("Jeep", 30, -20);
        Vehicle("Tractor", 40, -20);

        // The train starts at (200, 0, 0) with RotateObject disabled. Its two points lie at z = 0
        // and z = 100 on the same x.
        GameObject train = At(Obj("Train", null, "Train", typeof(Rigidbody), typeof(ConstantForce), typeof(RotateObject), typeof(MeshRenderer)), 200, 0, 0);
        Box(train, 3, 3, 10);
        train.GetComponent<RotateObject>().enabled = false;
        var trainController = train.AddComponent<TrainController>();
        trainController.points = Many(2, i => At(Obj("TrainPoint" + i), 200, 0, 100 * i).transform);
    }

    /// <summary>
    /// Object.Instantiate clones what Prefab returns, so the placed car is a separate copy.
    /// </summary>
    static GameObject Instantiate(string path) => Object.Instantiate(Prefab(path));

    /// <summary>
    /// Builds a prop with a material named after it and a 1 × 2 × 1 box centred at y 1, which spans
    /// y 0 to 2. The props tagged Container, BowlingPin or Fuel_Machine also get a kinematic
    /// Rigidbody.
    /// </summary>
    static GameObject Prop(string name, string tag)
    {
        GameObject prop = Obj(name, null, tag, typeof(MeshRenderer));
        prop.GetComponent<MeshRenderer>().material = new Material(name);
        Box(prop, 1, 2, 1).center = new Vector3(0, 1, 0);
        if (tag == "Container" || tag == "BowlingPin" || tag == "Fuel_Machine")
            prop.AddComponent<Rigidbody>().isKinematic = true;
        return prop;
    }

    /// <summary>
    /// The root carries the health and stands at (x, 0, z). The Body child carries the HumanAI tag,
    /// layer 10 and a 1 × 4 × 1 box. Human0 stands at x = -10 and Human1 at x = -15.
    /// </summary>
    static void Human(string name, float x, float z)
    {
        GameObject root = At(Obj(name, null, null, typeof(HealthController), typeof(Animator)), x, 0, z);
        GameObject body = Obj("Body", root.transform, "HumanAI", typeof(HumanAI), typeof(Animator), typeof(Rigidbody));
        body.layer = 10;
        Box(body, 1, 4, 1);
    }

    /// <summary>
    /// Builds a parked vehicle tagged with its own name. The Rigidbody is kinematic, and the
    /// driving, audio and water-switch components start disabled.
    /// </summary>
    static void Vehicle(string name, float x, float z)
    {
        GameObject car = At(Obj(name, null, name, typeof(Rigidbody), typeof(UserCarController), typeof(CarController),
            typeof(CarAudioController), typeof(AudioSource)), x, 0, z);
        car.GetComponent<Rigidbody>().isKinematic = true;
        car.GetComponent<UserCarController>().enabled = false;
        car.GetComponent<CarController>().enabled = false;
        car.GetComponent<CarAudioController>().enabled = false;
        Box(car, 2, 2, 4);
        // The 4 × 2 × 6 drive trigger is wider than the 2 × 2 × 4 body by 1 unit on each side and
        // longer by 1 unit front and back.
        Box(Obj("DriveTrigger", car.transform, "DriveTrigger"), 4, 2, 6, true);
        Obj("WaterGroundSwitch", car.transform, null, typeof(CarWaterGroundSwitch)).GetComponent<CarWaterGroundSwitch>().enabled = false;
    }
}
