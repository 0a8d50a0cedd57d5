// The start: does Unity's part and no more. It registers a builder for each scene the code loads, builds
// scene 0 and runs the frame loop until the run's work is done, printing the game's log as it goes.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        RegisterScenes();
        StandInEngine.LoadScene(0);
        int frames = (int)(3f / StandInEngine.FrameTime);
        StandInEngine.RunFrames(frames);
        Console.WriteLine("[host] ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00") + " s of game time; "
            + UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Length + " behaviours live");
        return 0;
    }

    public static void RegisterScenes()
    {
        StandInEngine.RegisterScene(0, "Loading", BuildLoadingScene);
        StandInEngine.RegisterScene(1, "Menus", BuildMenusScene);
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
