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
    /// the level map, level 1's details and its start, then the run with the player's swipes and attacks.</summary>
    public static readonly string[] DefaultPath =
    {
        "wait 3", "tap SelectModelUI OnClickStart", "tap UIMain OnClickLevelMap", "tap LevelMapUI OnClickLevel 1",
        "tap ModelLevelShowPanel OnClickStartGame", "wait 2", "swipe right", "attack", "wait 1", "swipe left", "attack", "wait 5",
    };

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
        Console.WriteLine("[host] ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00") + " s of game time; scene "
            + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", state " + Master.GameState);
        ShowProgress("saved progress at the end");
    }

    /// <summary>What the player keeps between runs, read from the saved data.</summary>
    public static void ShowProgress(string when)
    {
        Console.WriteLine("[host] " + when + ": gold " + ItemManager.instance.GetItem(ItemID.GOLD).Count + ", diamonds "
            + ItemManager.instance.GetItem(ItemID.DIAMOND).Count + ", stamina " + ItemManager.instance.GetItem(ItemID.Physical).Count
            + ", levels open " + ItemManager.instance.GetItem(ItemID.Open_Level).Count);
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
        // Level 1's run of roads (MapRandom/Level1) and its enemies' attributes, as set in the inspector.
        GameObject level1 = Child(ground.gameObject, "Level1");
        level1.AddComponent<MapRandom>();
        level1.AddComponent<EnemyLevelConfig>().enemyAttributes = new[] {
            new EnemyAttribute { enemyID = 1, level = 1, hp = 60, attack = 10 }, new EnemyAttribute { enemyID = 2, level = 1, hp = 90, attack = 15 } };
        SpawnManager spawn = Child(managers, "SpawnManager").AddComponent<SpawnManager>();
        spawn.enemyNames = new[] { "Enemy_1", "Enemy_2" };
        spawn.prefabNames = new[] { "Obstacle_1" };
        spawn.trapNames = new[] { "Trap_1", "Trap_2", "Trap_3", "Trap_4" };
        spawn.pickups = new[] { Resources.Load<GameObject>("Pickup/Coin"), Resources.Load<GameObject>("Pickup/Crystal") };
        spawn.CoinNum = 10;
        foreach (string enemy in spawn.enemyNames)
            EnemyGraph.PutIn(Resources.Load<GameObject>("Enemy/" + enemy));
        AssetManager assets = Child(managers, "AssetManager").AddComponent<AssetManager>();
        Child(managers, "EnemyManager").AddComponent<EnemyManager>();
        Child(managers, "LostItemManager").AddComponent<LostItemManager>();
        Child(managers, "SkillManage").AddComponent<SkillManage>();
        Child(managers, "PlayerEffect").AddComponent<PlayerEffect>();
        Child(managers, "TrainContainer").AddComponent<TrainContainer>();

        GameObject control = Root("GameControl");
        GameControl game = control.AddComponent<GameControl>();
        game.tutorialManager = control.AddComponent<TutorialManager>();
        LevelModelManager level = control.AddComponent<LevelModelManager>();
        level.successTarget = Child(control, "successTarget").transform;
        level.successSplineData.duration = 1f;
        game.startCGCtrl = control.AddComponent<StartCGCtrl>();
        game.startCGCtrl.isPlayCG = false;
        game.groundManger = ground;
        game.spawnManager = spawn;
        game.assetManager = assets;

        GameObject player = Root("Player");
        player.tag = "Player";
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
        game.playerControl = playerControl;
        game.shipsControl = ships;

        GameObject pet = Root("Pet");
        pet.AddComponent<PetAction>();
        pet.AddComponent<PetControl>();

        GameObject cameraBox = Root("CameraBox");
        CameraFollow follow = cameraBox.AddComponent<CameraFollow>();
        cameraBox.AddComponent<SplineObstacleInterpolator>();
        follow.target = player.transform;
        follow.cam = new[] { Child(cameraBox, "MainCamera").AddComponent<Camera>(), Child(cameraBox, "UICamera").AddComponent<Camera>() };

        foreach (GameObject root in new[] { grounds, managers, control, player, pet, cameraBox })
            root.SetActive(true);
        Debug.Log("[host] scene 2: the level's managers, road anchor, player, pet and camera set up");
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

    // Scene 1: the menus' scene: its camera, the power gain popup and the PK's leaderboard users; the menus'
    // panels come from UIManager, the preview scenes from Resources (PreviewScenes.Show).
    public static void BuildMenusScene()
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/FightAddManger")).name = "FightAddManger";
        new GameObject("UserInfoManager").AddComponent<UserInfoManager>();
        Debug.Log("[host] scene 1: the menus' camera, power popup and leaderboard set up");
    }
}
