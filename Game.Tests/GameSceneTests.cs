// The level (scene 2) built through the start's builder, entered as the level map enters it, and driven frame by frame.
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class GameSceneTest : EngineTest
{
    protected static void EnterLevel()
    {
        PlayerPrefs.SetInt("IsTutorial", 0); // a player past level 1's tutorial
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
        // The loading screen loads the menus first, as the player sees them before any level.
        Assert.True(StandInEngine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1, 300));
        ModelLevelManager.instance.CurLevelID = 1;
        StoryManager.instance.LastStoryBeginLevel = 1; // level 1's story was said on an earlier entry
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        StandInEngine.RunFrames(2); // the scene loads and its GameControl starts
        Assert.True(StandInEngine.RunUntil(() => Master.GameState == GameState.Running, 300));
    }

    // Enters the map's level of that id (the ones before it open) from level 1's run, as the level map enters it.
    protected static void EnterLevel(int id)
    {
        EnterLevel();
        ItemManager.instance.AddItem(ItemID.Open_Level, id - 1);
        ModelLevelManager.instance.CurLevelID = id;
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        StandInEngine.RunFrames(2);
        Assert.True(RunUntilRunning());
    }

    // Runs the level's start until it is running, reading through a story and taking the offer it shows (UISpeak: level 3 shows the wing).
    protected static bool RunUntilRunning()
    {
        return StandInEngine.RunUntil(() =>
        {
            UISpeak speak = GameObject.Find(UISpeak.Name) == null ? null : GameObject.Find(UISpeak.Name).GetComponent<UISpeak>();
            if (speak != null && speak.m_objectPush.activeSelf) speak.OnClickPush(true);
            else if (speak != null) speak.OnClickNext();
            return Master.GameState == GameState.Running;
        }, 1000);
    }
}

public class GameSceneLevelTests : GameSceneTest
{

    [Fact]
    public void TheLevelBootsToRunning()
    {
        EnterLevel();
        Assert.Equal(1, LevelModelManager.Instance.levelID);
        Assert.NotNull(GroundManager.instance.curGround);
        Assert.NotNull(PlayerControl.Instance.characterModelCtrl);
    }

    // The level's end as its last obstacle group calls it: the two chests fall in front of the player, open at
    // the player's hits (one ahead, one behind), the gold one's offer is turned down, and the level completes.
}

public class GameScenePlayerTests : GameSceneTest
{
    // The keys are read by the editor's debug controls, so the frames run as in the editor.
    static float Hold(KeyCode key, int frames)
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        for (int i = 0; i < frames; i++)
        {
            Input.Press(key);
            StandInEngine.RunFrame();
        }
        Application.platform = RuntimePlatform.LinuxPlayer;
        return PlayerControl.Instance.trans.position.z;
    }

    [Fact]
    public void ThePlayerMovesLeftAndRightWithinTheFieldLimits()
    {
        EnterLevel();
        float start = PlayerControl.Instance.trans.position.z;
        float right = Hold(KeyCode.D, 500);
        Assert.True(right > start);
        Assert.Equal(right, Hold(KeyCode.D, 20));
        Assert.Equal(GroundManager.instance.curRightLimit - PlayerControl.Instance.sideOffset, right, 3);
        float left = Hold(KeyCode.A, 500);
        Assert.Equal(GroundManager.instance.curLeftLimit + PlayerControl.Instance.sideOffset, left, 3);
    }

    [Fact]
    public void PauseHoldsThePlayersAnimatorAndResumeGivesItBack()
    {
        EnterLevel();
        Animator animator = PlayerControl.Instance.characterModelCtrl.aniControl.animator;
        GameControl.instance.Pause();
        Assert.Equal(0f, animator.speed);
        GameControl.instance.Resume();
        Assert.Equal(1f, animator.speed);
    }

    [Fact]
    public void ThePlayerDiesAndRevives()
    {
        EnterLevel();
        PlayerControl.Instance.OnDead();
        Assert.True(StandInEngine.RunUntil(() => UIManager.instance.GetPanel("PushUI") != null && Master.GameState == GameState.Pause, 200));
        ItemManager.instance.AddItem(ItemID.DIAMOND, 100);
        UIManager.instance.GetPanel("PushUI").GetComponent<PushUI>().OnClickRevive();
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Equal(PlayerControl.Instance.shipsContrl.healthy.maxHP, PlayerControl.Instance.shipsContrl.healthy.HealthyValue);
    }

    // A revive in a countdown level (level 4, 100 s) gives its clock half its time, once: 50 s after a revive at 0.
    [Fact]
    public void ARevivedCountdownLevelGetsHalfItsTimeOnce()
    {
        EnterLevel(4);
        Assert.True(StandInEngine.RunUntil(() => UIManager.instance.GetPanel("PushUI") != null && Master.GameState == GameState.Pause, 6000));
        ItemManager.instance.AddItem(ItemID.DIAMOND, 10);
        UIManager.instance.GetPanel("PushUI").GetComponent<PushUI>().OnClickRevive();
        Assert.Equal("50", GameRunUI.instance.m_textCountDown.text);
    }

    // A loss: the revive offer turned down, the loss's screen goes back to the map, the level's stamina spent and nothing won.
    [Fact]
    public void ALostRunGoesBackToTheMenus()
    {
        EnterLevel();
        PlayerControl.Instance.OnDead();
        Assert.True(StandInEngine.RunUntil(() => GameObject.Find("PushUI") != null, 200));
        InputLines.Run(new[] { "tap PushUI OnClickGiveUp", "tap UIGameResultFailure OnClickMap", "wait 1" });
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(LevelMapUI.instance.gameObject.activeSelf);
        Assert.Null(GameObject.Find(ModelLevelUIController.ModelLevelUI.c_failureName));
        Assert.Equal((22, 0, 0), (ItemManager.instance.GetItem(ItemID.Physical).Count, ItemManager.instance.GetItem(ItemID.GOLD).Count, ItemManager.instance.GetItem(ItemID.Open_Level).Count));
    }

    // Two coins dropped in the run are picked up when the field is cleared (LostItemManager) and a win keeps them.
    [Fact]
    public void ARunsPickedUpCoinsReachTheSavedGold()
    {
        EnterLevel();
        for (int i = 0; i < 2; i++)
            Object.Instantiate(SpawnManager.Instance.pickups[0]).GetComponent<PickupSpawn>().Init(PlayerControl.Instance.trans.position, 0);
        LostItemManager.instance.RemoveAllPickup(0);
        StandInEngine.RunFrames(2);
        LTUIInterface.instance.ShowTipUI(true);
        Assert.Equal("2", UIGameResult.instance.m_textCoins.text);
        Assert.Equal(50 + 2, ItemManager.instance.GetItem(ItemID.GOLD).Count); // the level's drop and the run's coins (a win with no score earns no star)
    }

    [Fact]
    public void ThePetFollowsThePlayer()
    {
        GameDataManager.setVal(G_DataType.LEVEL_PET, 0); // the player's chosen pet, pet 31
        EnterLevel();
        Assert.True(PlayerControl.Instance.shipsContrl.isHavePet);
        float player = Hold(KeyCode.D, 150);
        StandInEngine.RunFrames(100);
        Assert.InRange(PetControl.instance.tr.position.z, player - 3f, player + 0.5f);
    }
}

public class GameSceneRoadTests : GameSceneTest
{
    // The player walks right (the editor's debug key) until the test holds or the frames run out.
    static bool WalkRightUntil(System.Func<bool> done, int frames)
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        bool met = StandInEngine.RunUntil(() => { Input.Press(KeyCode.D); return done(); }, frames);
        Application.platform = RuntimePlatform.LinuxPlayer;
        return met;
    }

    // The road's other traps are taken away, so only the one under test hurts the player.
    static TrapControl KeepOnlyTrap(int trapId)
    {
        TrapControl kept = null;
        foreach (TrapControl control in Object.FindObjectsOfType<TrapControl>())
            if (control.trapId == trapId) kept = control;
            else Object.DestroyImmediate(control.gameObject);
        return kept;
    }

    [Fact]
    public void TheTrapFiresAsThePlayerComesNearAndHurtsThePlayerItTouches()
    {
        EnterLevel();
        KeepOnlyTrap(1);
        Healthy healthy = PlayerControl.Instance.shipsContrl.healthy;
        int full = healthy.HealthyValue;
        Assert.Null(Object.FindObjectOfType<TrapPendulum>());
        Assert.True(WalkRightUntil(() => Object.FindObjectOfType<TrapPendulum>() != null, 600));
        Assert.InRange(35f - PlayerControl.Instance.trans.position.z, 2.8f, 3f); // its activation distance 3 from z 35
        Assert.True(WalkRightUntil(() => healthy.HealthyValue < full, 600));
        Assert.InRange(full - healthy.HealthyValue, 1, 21); // the trap's attack 20, less the player's defence
    }

    // The spinner beside the pendulum, the bomb plane whose bombs land on z 42..32 and the shooter whose bullets
    // land on z 45: the player walks to where they land and is hurt by that trap (attack 10).
    [Theory]
    [InlineData(2, typeof(TrapRotateRound), 34f)]
    [InlineData(3, typeof(TrapPlaneDropBomb), 38f)]
    [InlineData(4, typeof(TrapStaticShoot), 45f)]
    public void EachTrapKindFiresAsThePlayerComesNearAndHurtsThePlayer(int trapId, System.Type kind, float spot)
    {
        EnterLevel();
        TrapControl control = KeepOnlyTrap(trapId);
        Healthy healthy = PlayerControl.Instance.shipsContrl.healthy;
        int full = healthy.HealthyValue;
        WalkRightUntil(() => PlayerControl.Instance.trans.position.z >= spot || healthy.HealthyValue < full, 600);
        Assert.True(StandInEngine.RunUntil(() => healthy.HealthyValue < full, 300));
        Assert.IsType(kind, control.GetComponentInChildren<TrapBase>());
        Assert.InRange(full - healthy.HealthyValue, 1, 11);
    }

    [Fact]
    public void TheRoadsObstacleContainerIsBuiltAndMovesOnceThePlayerIsNear()
    {
        EnterLevel();
        ObstacleContainer container = Object.FindObjectOfType<ObstacleContainer>();
        Assert.Equal((1, 1, 50f), (container.containerId, container.enemyFieldId, container.transform.position.z));
        StandInEngine.RunFrames(50);
        Assert.Equal(50f, container.transform.position.z); // the player starts more than 10 units away
        Assert.True(WalkRightUntil(() => container.transform.position.z < 49f, 600));
        Assert.InRange(container.transform.position.z, 46f, 49f); // on its way towards the player
        Assert.True(PlayerControl.Instance.trans.position.z > 40f);
    }

    // The road shown with decoration 1 (as GroundManager shows a road with its MapConfig's decorationID) places the
    // plan's house from the pool; leaving the road gives it back.
    [Fact]
    public void ARoadShownWithItsDecorationIdShowsItsBuildings()
    {
        EnterLevel();
        Obstacles road = GroundManager.instance.curGround.GetComponent<Obstacles>();
        road.SetObstacleID(1, 1);
        GameObject house = road.build[0].GetComponent<BuildGroup>().builds[0];
        Assert.True(house.activeInHierarchy);
        Assert.Equal(("House_1", new Vector3(5, 0, 40)), (house.name, house.transform.position));
        road.OnDisableObstacle();
        Assert.False(house.activeSelf);
        Assert.Equal(SpawnManager.Instance.transform, house.transform.parent);
    }
}

public class GameSceneSkillTests : GameSceneTest
{
    // Each skill kind the skill table names, cast in the run as the skill button casts it (SkillManage.UseSkill),
    // runs to its end without an exception, and the next cast is taken after it.
    [Fact]
    public void EachSkillOfTheTableCastsInTheRunAndTheNextCastIsTakenAfterIt()
    {
        EnterLevel();
        for (int id = 1; id <= 15; id++)
        {
            SkillConfig skill = SkillManager.instance.getSkillAttrsBySkillID(id);
            if (!System.Enum.IsDefined(typeof(SkillManage.TypeSkill), skill.skillType)) continue;   // skill 11's type 11 is no kind
            var type = (SkillManage.TypeSkill)skill.skillType;
            Debug.lines.Clear();
            Assert.True(SkillManage.instance.UseSkill(type, false, skill), type.ToString());
            Assert.False(SkillManage.instance.UseSkill(type, false, skill));
            Assert.True(StandInEngine.RunUntil(() => !SkillManage.isSkill(), 1000), type.ToString());
            Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception: "));
        }
    }
}

public class GameSceneLevelTableTests : GameSceneTest
{
    // Every level of the level table, entered as the map enters it (a special level, 501..503, as the ship's
    // start enters it, with no level check), builds its road and runs.
    [Fact]
    public void EachLevelOfTheTableLoadsItsRoadAndRuns()
    {
        EnterLevel();
        ItemManager.instance.AddItem(ItemID.Open_Level, 3);
        foreach (int level in ModelLevelManager.instance.getModelLevelMessageDic().Keys.ToArray())
        {
            ItemManager.instance.AddItem(ItemID.Physical, 8);
            ModelLevelManager.instance.CurLevelID = level;
            if (level < 500) ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
            else ModelLevelUIController.ModelLevelImpl.EndEndless();
            StandInEngine.RunFrames(2);
            Assert.True(RunUntilRunning(), level.ToString());
            StandInEngine.RunSeconds(2f);
            Assert.Equal(GameState.Running, Master.GameState);
            Assert.Equal(level, LevelModelManager.Instance.levelID);
            Assert.StartsWith("Road_1_", GroundManager.instance.curGround.name);
            Assert.Equal(level == 2, LevelModelManager.Instance.IsProtectedNpcExist());
        }
    }
}

public class GameSceneProtectTests : GameSceneTest
{
    // Level 2: the player stays back and the shooter's bullets kill the animal to protect; the level is lost (the revive offer).
    [Fact]
    public void LevelTwoIsLostWhenItsAnimalDies()
    {
        EnterLevel(2);
        Assert.True(StandInEngine.RunUntil(() => GameObject.Find("PushUI") != null, 2500));
        Assert.Equal(0, GameDataManager.getVali(G_DataType.BASIC_SCORE));
        Assert.Equal(1000, PlayerControl.Instance.shipsContrl.healthy.HealthyValue);
    }
}

public class GameSceneShowcaseTests : GameSceneTest
{
    [Fact]
    public void TheShowcaseCameraShowsTheWingAndTheNewWeaponThenHandsTheRunBack()
    {
        EnterLevel();
        PlayerControl.Instance.pushCamera.ShowWingPushCamera(false);
        Assert.True(PlayerControl.Instance.pushCamera.cam.gameObject.activeSelf);
        Assert.True(StandInEngine.RunUntil(() => !PlayerControl.Instance.isPush, 1000));
        PlayerControl.Instance.pushCamera.ShowWeaponPushCamera(2);
        Assert.True(StandInEngine.RunUntil(() => !PlayerControl.Instance.isPush, 1000));
        Assert.False(PlayerControl.Instance.pushCamera.cam.gameObject.activeSelf);
        Assert.True(CameraFollow.Instance.cam[0].enabled);
    }
}

public class GameSceneBossTests : GameSceneTest
{
    // Level 3: the player walks into the boss's cut scene, the Nian boss comes, fights, falls weak and dies to the
    // player's attacks, and the level's field is cleared; its box gives the first slot's reward (bossReward.txt).
    // Its first weak phase (Road_1_3.txt) is the arm's: it grabs the player onto its arm, then its finisher (the QTE) plays.
    [Fact]
    public void TheBossFightEndsInTheBosssDeathAndItsReward()
    {
        EnterLevel();
        GameRunBossUI.s_bossIndex = 0;
        ItemManager.instance.AddItem(ItemID.Open_Level, 2);
        ModelLevelManager.instance.CurLevelID = 3;
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        StandInEngine.RunFrames(2);
        Assert.True(RunUntilRunning());
        UIInterface run = LTUIInterface.instance.mInf;
        for (int i = 0; i < 30 && UnityEngine.Object.FindObjectOfType<NianBoss>() == null; i++) { run.roleMoveToRight(); StandInEngine.RunFrame(); }
        NianBoss boss = UnityEngine.Object.FindObjectOfType<NianBoss>();
        Assert.NotNull(boss);
        bool grabbed = false, finisher = false;
        Assert.True(StandInEngine.RunUntil(() =>
        {
            grabbed |= PlayerControl.Instance.playerAction.curState == PlayerAction.ActionState.Bounce;
            finisher |= PlayerControl.Instance.playerAction.curState == PlayerAction.ActionState.WeakFail;
            run.roleReleaseAttackSkill();
            return boss.CheckDead();
        }, 3000));
        Assert.True(grabbed && finisher);
        Assert.True(StandInEngine.RunUntil(() => LevelModelManager.Instance.isLevelFinish, 300));
        Assert.Empty(EnemyManager.instance.enemyList);
        int gold = ItemManager.instance.GetItem(ItemID.GOLD).Count, diamonds = ItemManager.instance.GetItem(ItemID.DIAMOND).Count;
        StandInEngine.RunSeconds(2f);
        Assert.Equal(gold + 500, ItemManager.instance.GetItem(ItemID.GOLD).Count);
        Assert.Equal(diamonds + 10, ItemManager.instance.GetItem(ItemID.DIAMOND).Count);
        Assert.Equal(1, GameRunBossUI.s_bossIndex);
    }
}

public class GameSceneTrainTests : GameSceneTest
{
    // Level 4's first road (Road_1_5): the runner reaches the road's story (StoryConfig's story 3 of level 4), then
    // the train's trigger, whose ride runs the train plan's field; with its enemy killed the ride ends on the next road.
    [Fact]
    public void LevelFoursRoadSaysItsStoryThenRidesTheTrainToTheNextRoad()
    {
        EnterLevel(4);
        UIInterface run = LTUIInterface.instance.mInf;
        Assert.True(StandInEngine.RunUntil(() => { run.roleMoveToRight(); return GameObject.Find(UISpeak.Name) != null; }, 300));
        UISpeak speak = GameObject.Find(UISpeak.Name).GetComponent<UISpeak>();
        Assert.Equal("桥要塌了！", speak.m_textContent.text);
        speak.OnClickNext();
        Assert.Equal("跳上火车！", speak.m_textContent.text);
        speak.OnClickNext();

        int frame = 0; // the runner walks right and attacks by turns
        System.Func<bool, bool> walkAndAttack = done => { if (frame++ % 30 < 15) run.roleMoveToRight(); else run.roleReleaseAttackSkill(); return done; };
        Assert.True(StandInEngine.RunUntil(() => walkAndAttack(GroundManager.instance.openTrainMode), 3000));
        Assert.Equal(new[] { 50f, 70f }, new[] { GroundManager.instance.StartPoint().z, GroundManager.instance.EndPoint().z });
        Assert.True(StandInEngine.RunUntil(() => walkAndAttack(GroundManager.instance.curGround.name == "Road_1_4"), 3000));
        Assert.False(GroundManager.instance.openTrainMode);
        Assert.False(TrainContainer.instance.HasEnemyFields());
    }

    // A fall into the road's fall zone (DeadTrigger) puts the runner at the zone's respawn point, past the gap.
    [Fact]
    public void AFallPutsTheRunnerAtTheFallZonesRespawnPoint()
    {
        EnterLevel(4);
        DeadTrigger zone = Object.FindObjectOfType<DeadTrigger>();
        zone.SendMessage("OnTriggerEnter", PlayerControl.Instance.GetComponent<Collider>());
        Assert.Equal(zone.GetResurrectPosition(), PlayerControl.Instance.trans.position);
    }
}

public class GameScenePropTests : GameSceneTest
{
    // Level 2: a killed enemy drops the prop its road record names (lostPropData: enemy 1 the blood prop); it arcs up
    // and lands by the player, and the player touching it then gets its 20 blood.
    [Fact]
    public void AKilledEnemysBloodPropArcsLandsAndHealsThePlayerWhoTouchesIt()
    {
        EnterLevel(2);
        UIInterface run = LTUIInterface.instance.mInf;
        PropSpawn prop = null;
        Assert.True(StandInEngine.RunUntil(() =>
        {
            if (EnemyManager.instance.enemyList.Any(e => Mathf.Abs(e.transform.position.z - PlayerControl.Instance.trans.position.z) < 3f)) run.roleReleaseAttackSkill();
            else run.roleMoveToRight();
            return (prop = Object.FindObjectOfType<PropSpawn>()) != null;
        }, 3000));
        Assert.StartsWith("PropBlood", prop.name);
        Assert.True(StandInEngine.RunUntil(() => prop.transform.position.y > 1f, 100));
        Assert.True(StandInEngine.RunUntil(() => prop.transform.position.y < 0.001f, 100));
        StandInEngine.RunSeconds(1f); // its two bounces
        Healthy healthy = PlayerControl.Instance.shipsContrl.healthy;
        healthy.HealthyValue -= 30;
        int blood = healthy.HealthyValue;
        PlayerControl.Instance.trans.position = prop.transform.position;
        StandInEngine.RunFrame();
        Assert.False(prop.gameObject.activeSelf);
        Assert.Equal(blood + 20, healthy.HealthyValue);
    }
}
