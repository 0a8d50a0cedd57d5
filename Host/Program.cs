// The start: does Unity's part and no more. It registers a builder for each scene the code loads, builds
// scene 0 and runs the frame loop until the run's work is done, printing the game's log as it goes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string[] lines = args.Length > 0 ? File.ReadAllLines(args[0]) : Console.IsInputRedirected ? Console.In.ReadToEnd().Split('\n') : new string[0];
        Run(lines.Any(l => l.Trim().Length > 0) ? lines : DefaultPath);
        return 0;
    }

    /// <summary>The player's default path from the first screen: the loading screen, the cover, the main menu,
    /// the level map, level 1's details and its start, the opening, the tutorial a new player meets (a tap, the
    /// combo, a swipe), the level's story (three lines, said on the first entry only), the run to its end (the player runs up to each enemy and attacks it until the field's
    /// five are killed, runs on to the field's right end, from there comes back to where the two chests are both within
    /// reach, hits them and turns down the chest's offer), the result with its
    /// stars and rewards, and back to the map.</summary>
    public static readonly string[] DefaultPath = new[]
    {
        "wait 3", "tap SelectModelUI OnClickStart", "tap UIMain OnClickLevelMap", "tap LevelMapUI OnClickLevel 1",
        "tap ModelLevelShowPanel OnClickStartGame", "wait 2", "attack", "wait 1", "attack 1.6 0.4", "wait 2", "swipe right 0.5",
        "wait 12", "tap UISpeak OnClickNext", "tap UISpeak OnClickNext", "tap UISpeak OnClickNext",
    }.Concat(Enumerable.Repeat(new[] { "swipe right 0.3", "attack 2 0.4" }, 24).SelectMany(step => step)).Concat(new[]
    {
        "wait 5", "swipe right 1.2", "swipe left 0.9", "attack 3 1", "wait 1.5",
        "tap GameRunUI OnClickLevelEndPush false", "wait 12", "tap UIGameResult OnClickMap", "wait 2",
    }).ToArray();

    /// <summary>Builds scene 0, then plays the input lines on the frame loop and prints the run's state.</summary>
    public static void Run(IEnumerable<string> lines)
    {
        RegisterScenes();
        ShowProgress("saved progress at the start");
        StandInEngine.LoadScene(0);
        InputLines.Run(lines);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "PK" && GameObject.Find(PKResultPanel.Name) == null)
            Console.WriteLine("[host] the PK fight has not reached its result: the opponent has " + PKAIControl.Instance.curHP + " of "
                + PKAIControl.Instance.maxHP + " blood, the player " + (PlayerControl.Instance.shipsContrl.healthy.HPPercent() * 100).ToString("0") + "%");
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "PK")
            Console.WriteLine("[host] the PK fight's result: the player " + (PlayerControl.Instance.hasWin ? "won" : "lost") + ", the opponent has "
                + PKAIControl.Instance.curHP + " of " + PKAIControl.Instance.maxHP + " blood");
        else if (GameObject.Find(PKGameMainPanel.c_name) != null)
            Console.WriteLine("[host] the PK main panel shows: " + PKGameMainPanel.instance.m_textNickName.text + ", rank "
                + PKGameMainPanel.instance.m_textRank.text + ", points " + PKGameMainPanel.instance.m_textPoint.text);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game" && PlayerControl.Instance.shipsContrl.isHavePet)
            Console.WriteLine("[host] the pet " + PlayerControl.Instance.shipsContrl.petId + " is at z " + PetControl.instance.tr.position.z.ToString("0.0") + " by the player at z "
                + PlayerControl.Instance.trans.position.z.ToString("0.0") + "; the level's goal " + GameDataManager.getVali(G_DataType.BASIC_SCORE) + " of " + GameDataManager.getVali(G_DataType.LEVEL_TARGET));
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game" && LevelModelManager.Instance != null)
            Console.WriteLine("[host] level " + LevelModelManager.Instance.levelID + (LevelModelManager.Instance.isLevelFinish ? ": its fields are cleared"
                : ": enemies left: " + string.Join(", ", EnemyManager.instance.enemyList.Select(e => e.name + " (" + (e.LastBloodRate() * 100).ToString("0") + "% blood)"))));
        Console.WriteLine("[host] ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00") + " s of game time; scene "
            + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", state " + Master.GameState);
        ShowProgress("saved progress at the end");
    }

    /// <summary>What the player keeps between runs, read from the saved data.</summary>
    public static void ShowProgress(string when)
    {
        Console.WriteLine("[host] " + when + ": gold " + ItemManager.instance.GetItem(ItemID.GOLD).Count + ", diamonds "
            + ItemManager.instance.GetItem(ItemID.DIAMOND).Count + ", stamina " + ItemManager.instance.GetItem(ItemID.Physical).Count
            + ", levels open " + ItemManager.instance.GetItem(ItemID.Open_Level).Count + ", PK points " + ChallengeManager.PlayerPoint
            + " (highest " + ChallengeManager.HighPoint + "), rank " + ChallengeManager.UserRank);
    }

    public static void RegisterScenes()
    {
        StandInEngine.RegisterScene(0, "Loading", BuildLoadingScene);
        StandInEngine.RegisterScene(1, "Menus", BuildMenusScene);
        StandInEngine.RegisterScene(2, "Game", BuildGameScene);
        StandInEngine.RegisterScene(PKScene.Index, "PK", PKScene.Build);
    }

    // Scene 2, the level: GameControl with the managers it is wired to, the road anchor, the player (with its
    // pet's place) and the pet, and the camera. Each root is built switched off, wired, then switched on, so
    // every Awake sees its inspector values, as a loaded scene's would.
    public static void BuildGameScene()
    {
        // Chronos' time keeper with the attack effects' clocks.
        new GameObject("Timekeeper").AddComponent<Chronos.Timekeeper>();
        GameObject grounds = Root("Grounds");
        Ground anchor = Child(grounds, "Ground").AddComponent<Ground>();
        anchor.start = Child(anchor.gameObject, "start").transform;
        anchor.end = Child(anchor.gameObject, "end").transform;

        GameObject managers = Root("Managers");
        GroundManager ground = Child(managers, "GroundManager").AddComponent<GroundManager>();
        // Each level's run of roads (MapRandom/Level<id>) and its enemies' attributes, as set in the inspector (a kill
        // gives 10..20 rage).
        foreach (int id in new[] { 1, 2, 3, 4, 501, 502, 503 })
        {
            GameObject roads = Child(ground.gameObject, "Level" + id);
            roads.AddComponent<MapRandom>();
            roads.AddComponent<EnemyLevelConfig>().enemyAttributes = new[] {
                new EnemyAttribute { enemyID = 1, level = 1, hp = 60, attack = 10, minAngryEnergy = 10, maxAngryEnergy = 20 },
                new EnemyAttribute { enemyID = 2, level = 1, hp = 90, attack = 15, minAngryEnergy = 10, maxAngryEnergy = 20 },
                new EnemyAttribute { enemyID = 3, level = 1, hp = 60, attack = 10, minAngryEnergy = 10, maxAngryEnergy = 20 } };
        }
        SpawnManager spawn = Child(managers, "SpawnManager").AddComponent<SpawnManager>();
        spawn.enemyNames = new[] { "Enemy_1", "Enemy_2", "Enemy_3" };
        spawn.prefabNames = new[] { "Obstacle_1", "Obstacle_2" };
        spawn.trapNames = new[] { "Trap_1", "Trap_2", "Trap_3", "Trap_4" };
        spawn.pickups = new[] { Resources.Load<GameObject>("Pickup/Coin"), Resources.Load<GameObject>("Pickup/Crystal") };
        spawn.CoinNum = 10;
        // The props an enemy drops (its lostPropData's prop n is props[n - 1]) and what they give: 20 blood, three rage points.
        spawn.props = new[] { Resources.Load<GameObject>("Pickup/PropBlood"), Resources.Load<GameObject>("Pickup/PropAnger") };
        spawn.props[0].GetComponent<PropSpawn>().propSpawnData = new[] { new PropSpawnData { type = PropSpawnType.血量, num = 20 } };
        spawn.props[1].GetComponent<PropSpawn>().propSpawnData = new[] { new PropSpawnData { type = PropSpawnType.怒气, num = 3 } };
        foreach (string enemy in spawn.enemyNames)
            EnemyGraph.PutIn(Resources.Load<GameObject>("Enemy/" + enemy));
        // The boss (boss 1 of the level data) with its fireball.
        spawn.bossPrefabs = new[] { Resources.Load<GameObject>("Enemy/NianBoss") };
        spawn.bossPrefabs[0].GetComponent<NianBoss>().fireBallPrefab = Resources.Load<GameObject>("Enemy/BossFireBall");
        AssetManager assets = Child(managers, "AssetManager").AddComponent<AssetManager>();
        Child(managers, "EnemyManager").AddComponent<EnemyManager>();
        Child(managers, "LostItemManager").AddComponent<LostItemManager>();
        AddSkillEnemyData(Child(managers, "SkillManage").AddComponent<SkillManage>().gameObject);
        Child(managers, "PlayerEffect").AddComponent<PlayerEffect>();
        Child(managers, "TrainContainer").AddComponent<TrainContainer>();
        AnimationSpeedCurves(managers);

        GameObject control = Root("GameControl");
        GameControl game = control.AddComponent<GameControl>();
        game.tutorialManager = control.AddComponent<TutorialManager>();
        // The tutorial runs, as shipped, for a new player's level 1: its fight step's two enemies ahead of the
        // player, its skill step's three around him.
        game.tutorialManager.isSkip = false;
        game.tutorialManager.attackEnemyData = new[] { new TutorialEnemyData { enemyID = 1, offset = new Vector3(0, 0, 2f), isDirLeft = true },
            new TutorialEnemyData { enemyID = 1, offset = new Vector3(0, 0, 3f), isDirLeft = true } };
        game.tutorialManager.skillEnemyData = new[] { new TutorialEnemyData { enemyID = 1, offset = new Vector3(0, 0, 3f), isDirLeft = true },
            new TutorialEnemyData { enemyID = 2, offset = new Vector3(0, 0, 5f), isDirLeft = true }, new TutorialEnemyData { enemyID = 1, offset = new Vector3(0, 0, -3f) } };
        LevelModelManager level = control.AddComponent<LevelModelManager>();
        level.successTarget = Child(control, "successTarget").transform;
        level.successSplineData.duration = 1f;
        game.startCGCtrl = control.AddComponent<StartCGCtrl>();
        game.groundManger = ground;
        game.spawnManager = spawn;
        game.assetManager = assets;

        GameObject player = Root("Player");
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<CharacterController>();
        // The combo's attack groups, as set in the inspector: two hits of the first attack, then the second.
        player.AddComponent<PlayerAction>().attackGroupId = new[] { 0, 0, 1 };
        PlayerControl playerControl = player.AddComponent<PlayerControl>();
        ShipsControl ships = player.AddComponent<ShipsControl>();
        ships.healthy = player.AddComponent<Healthy>();
        ships.PlayerContainer = Child(player, "PlayerContainer");
        ships.PetContainer = Child(player, "PetContainer");
        playerControl.shipsContrl = ships;
        playerControl.runSpeed = 8f;
        playerControl.endSkillCamera = Child(player, "endSkillCamera");
        playerControl.deadLeftTarget = Child(player, "deadLeftTarget").transform;
        playerControl.deadRightTarget = Child(player, "deadRightTarget").transform;
        playerControl.deadSplineData.duration = 1f;
        // The showcase camera (a wing's, weapon's or pet's pickup), off until it is shown; no camera animation.
        playerControl.pushCamera = Child(player, "PushCamera").AddComponent<PushCamera>();
        playerControl.pushCamera.cam = Child(playerControl.pushCamera.gameObject, "Camera").AddComponent<Camera>();
        playerControl.pushCamera.cam.gameObject.AddComponent<Animation>();
        playerControl.pushCamera.cam.gameObject.SetActive(false);
        game.playerControl = playerControl;
        game.shipsControl = ships;

        GameObject pet = Root("Pet");
        pet.AddComponent<PetAction>();
        pet.AddComponent<PetControl>();

        CameraFollow follow = CameraBox(player.transform);
        GameObject cameraBox = follow.gameObject;
        // The cameras look across the road (along -x, so the screen's left to right is the road's z) at the player.
        foreach (Camera camera in follow.cam)
            camera.transform.localRotation = Quaternion.Euler(0, -90, 0);
        // The boss camera, off: a boss's finisher hands the view back from it (CameraFollow.ExitBossCamera).
        follow.bossCamera = Child(cameraBox, "BossCamera");
        follow.bossCamera.AddComponent<Camera>();
        follow.bossCamera.SetActive(false);
        // The main camera's sideways pull while the player bounces off a pad.
        cameraBox.AddComponent<BounceCameraEffect>().target = follow.cam[0].transform;
        // The roads' background colour and fog, picked by a MapRandom entry's colorID and fogID (1).
        follow.backgroundColors = new[] { new Color(0.5f, 0.6f, 0.7f) };
        follow.fogData = new[] { new FogRenderSettingData { fogColor = new Color(0.5f, 0.6f, 0.7f), fogMode = FogMode.Linear, fogStartDistance = 30, fogEndDistance = 120 } };

        foreach (GameObject root in new[] { grounds, managers, control, player, pet, cameraBox })
            root.SetActive(true);
        Debug.Log("[host] scene 2: the level's managers, road anchor, player, pet and camera set up");
    }

    // What a skill's hit does to the one it hits, one component per skill kind on SkillManage (looked up by its
    // TypeSkillName), with its inspector values: 2 s long; a throw 1 high and 1 far (the code's) falling at the
    // player's hurt gravity, 25; the tornados' circling and fall, the shake of 雷霆万钧.
    internal static void AddSkillEnemyData(GameObject skillManage)
    {
        foreach (SkillManage.TypeSkillName kind in Enum.GetValues(typeof(SkillManage.TypeSkillName)))
        {
            if (kind == SkillManage.TypeSkillName.None) continue;
            var data = (SkillEnemyData)skillManage.AddComponent(typeof(SkillEnemyData).Assembly.GetType(kind.ToString()));
            data.m_duration = 2f;
            if (data is SkillEnemyDataFSM fsm) fsm.m_gravity = 25f;
            if (data is SkillEnemyDataHLJ hlj)
            {
                hlj.m_moveSpeed = 5f; hlj.m_animationName = "受伤"; hlj.m_animationSpeed = 1f; hlj.m_rotateSpeed = 360f;
                hlj.m_rotateUpSpeed = 2f; hlj.m_rotateHeight = 3f; hlj.m_dropSpeedYAdd = 25f; hlj.m_dropSpeedZ = 2f; hlj.m_range = 2f;
            }
            if (data is SkillEnemyDataJF jf)
            {
                jf.m_centerHeight = 2f; jf.m_radiusY = 1f; jf.m_rotateSpeed = 360f; jf.m_moveZ = 5f; jf.m_dropSpeedAdd = 25f;
            }
            if (data is SkillEnemyDataLTWJ ltwj)
            {
                ltwj.m_shakeY = 0.1f; ltwj.m_shakeZ = 0.1f; ltwj.m_shakeEnemyDela = 0.1f; ltwj.m_shakeDropSpeedAdd = 25f;
            }
        }
    }

    internal static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Enters a level as the level map's start does (the level is chosen, then ModelLevelImpl enters it and
    // loads scene 2) and runs frames until the level ends or maxSeconds of game time pass, printing the state.
    public static void RunLevel(int levelId, float maxSeconds = 120f)
    {
        ModelLevelManager.instance.CurLevelID = levelId;
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        GameState last = Master.GameState;
        StandInEngine.RunUntil(() =>
        {
            if (Master.GameState != last)
                Console.WriteLine("[host] level " + levelId + ": " + last + " -> " + (last = Master.GameState) + " at " + Time.time.ToString("0.00") + " s");
            return last == GameState.Die || last == GameState.Pause && LevelModelManager.Instance != null && LevelModelManager.Instance.isLevelFinish;
        }, (int)(maxSeconds / StandInEngine.FrameTime));
    }

    // Scene 0: the objects that live through every scene.
    public static void BuildLoadingScene()
    {
        DortanorSoundManager sound = DortanorSoundManager.instance;
        UnityEngine.Object.DontDestroyOnLoad(sound.gameObject);
        Debug.Log("[host] scene 0: " + sound.name + " set up");
        // The player's data: it keeps itself across scenes and reads the saved data and the item table.
        DataController data = new GameObject("DataController").AddComponent<DataController>();
        Debug.Log("[host] scene 0: " + data.name + " set up");
        // The publisher SDK (with its log sender) starts once the billing is ready (PaymentManager.onResult).
        new GameObject("AldeniaManager").AddComponent<AldeniaManager>();
        // The iOS SDK (with the log SDK's receiver) and the app store's billing, laid out as IOSSDKManager's
        // framework check lays them out.
        new GameObject("IOSSDKManager", typeof(IOSSDK), typeof(IOSLogSDK), typeof(IOSSDKManager));
        new GameObject("StoreKitManager", typeof(StoreKitManager), typeof(StoreKitBinding), typeof(IOSPaymentManager));
        new GameObject("PaymentManager").AddComponent<PaymentManager>();
        // The pay buttons' money prices in digits (IsChinesePrice off), and the GMG platform SDK's start.
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("PriceManager").AddComponent<PriceManager>().gameObject);
        new GameObject("GPManager").AddComponent<GPManager>();
        new GameObject("UIManager").AddComponent<UIManager>();
        new GameObject("MusicManager").AddComponent<MusicManager>();
        // The level and story tables, loaded once for the whole game.
        ModelLevelManager levels = new GameObject("ModelLevelManager").AddComponent<ModelLevelManager>();
        UnityEngine.Object.DontDestroyOnLoad(levels.gameObject);
        levels.Initialize();
        StoryManager story = new GameObject("StoryManager").AddComponent<StoryManager>();
        UnityEngine.Object.DontDestroyOnLoad(story.gameObject);
        story.Initialize();
        Debug.Log("[host] scene 0: " + levels.getLevelNumber() + " levels, " + story.storys.Length + " stories, "
            + LuckyMananger.instance.getCount() + " lucky rewards, billing and SDK managers set up");
        // The game's start (sets the menus' UIInterface) and the loading screen, which loads scene 1.
        new GameObject("ProjectControl").AddComponent<ProjectControl>();
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/LoadingGameUI")).name = "LoadingGameUI";
    }

    // The attacks' animation speed curves (an attack's animationSpeedCurveId n reads curve n - 1): normal speed.
    internal static void AnimationSpeedCurves(GameObject managers)
    {
        Child(managers, "AnimationSpeedCurveManager").AddComponent<AnimationSpeedCurveManager>().curves = new[] { AnimationCurve.Constant(0, 1, 1) };
    }

    // The fight's camera box (switched off): CameraFollow following target with the main and UI cameras, its spline
    // interpolator, and the main camera's flash and shake (the finisher and the skills stop them), its smooth shake
    // (a hit's smoothShakeId n plays record n; record 1: a short sideways shake) and its white flash (CameraBlur).
    internal static CameraFollow CameraBox(Transform target)
    {
        GameObject cameraBox = Root("CameraBox");
        CameraFollow follow = cameraBox.AddComponent<CameraFollow>();
        cameraBox.AddComponent<SplineObstacleInterpolator>();
        follow.target = target;
        follow.cam = new[] { Child(cameraBox, "MainCamera").AddComponent<Camera>(), Child(cameraBox, "UICamera").AddComponent<Camera>() };
        cameraBox.AddComponent<CameraColorEffect>().m_camera = follow.cam[0];
        cameraBox.AddComponent<ShakeEffect>().m_shakeTarget = follow.cam[0].transform;
        SmoothShakeEffect smooth = cameraBox.AddComponent<SmoothShakeEffect>();
        smooth.shakeTarget = follow.cam[0].transform;
        SmoothShakeAttribute left = new SmoothShakeAttribute { shakeDirect = SmoothShakeDirect.Left, shakeSpeed = 10f, shakeOffset = 0.2f };
        smooth.shakeList = new[] { new SmoothShakeInfo { loopTimer = 2, shakeAttributes = new[] { left, new SmoothShakeAttribute { shakeDirect = SmoothShakeDirect.Right, shakeSpeed = 10f, shakeOffset = 0.2f } } } };
        follow.cameraBlur = follow.cam[0].gameObject.AddComponent<CameraBlur>();
        cameraBox.AddComponent<RunWatch>();
        return follow;
    }

    // The UI's shake at a wing's level-up (the menus' models, the PK's opponent): the panels' root, UIManager, shakes.
    internal static void UIShake()
    {
        UIShakeManger shake = new GameObject("UIShakeManger").AddComponent<UIShakeManger>();
        shake.m_obj = UIManager.instance.gameObject;
        shake.m_duration = 0.5f;
        shake.m_strength = new Vector3(20, 20, 0);
    }

    // Scene 1: the menus' scene: its camera, the power gain popup and the PK's leaderboard users; the menus'
    // panels come from UIManager, the preview scenes from Resources (PreviewScenes.Show).
    public static void BuildMenusScene()
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/FightAddManger")).name = "FightAddManger";
        new GameObject("UserInfoManager").AddComponent<UserInfoManager>();
        UIShake();
        Debug.Log("[host] scene 1: the menus' camera, power popup and leaderboard set up");
    }
}
