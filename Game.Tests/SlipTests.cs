// The plain slips of the game's actions that give a wrong result, each shown through the game's own code:
// the enemy bullets' flight (EnemyBullet), an obstacle's idle clip, chain of clips and sound (ObstacleComponent).
using UnityEngine;
using Xunit;

public class SlipTests : EngineTest, System.IDisposable
{
    void System.IDisposable.Dispose()
    {
        Master.SetState(GameState.None); // the run state is the game's own static
        Dispose();
    }

    // A running game with a player far away, so a bullet only flies.
    static void RunningGame()
    {
        Master.GameState = GameState.Running;
        new GameObject("EnemyManager").AddComponent<EnemyManager>();
        new GameObject("LevelModelManager").AddComponent<LevelModelManager>();
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0, 0, 1000);
        PlayerControl control = player.AddComponent<PlayerControl>();
        control.trans = player.transform;
        control.enabled = false;
    }

    static EnemyBullet Bullet(EnemyBullet.TypeBullet type)
    {
        EnemyBullet bullet = new GameObject("bullet").AddComponent<EnemyBullet>();
        bullet.m_type = type;
        bullet.normalParticle = new GameObject("normal");
        bullet.bombParticle = new GameObject("bomb");
        return bullet;
    }

    [Fact]
    public void AnArcedBulletLandsOnItsTargetAndAStraightOneSpeedsUp()
    {
        RunningGame();
        EnemyBullet arc = Bullet(EnemyBullet.TypeBullet.抛物线);
        arc.transform.position = new Vector3(0, 5, 0);
        arc.height = 4;
        arc.gravity = 10; // falls the 5 to the target in 1 s
        arc.Init(new Vector3(0, 0, 8), 1);

        EnemyBullet straight = Bullet(EnemyBullet.TypeBullet.直线);
        straight.totalTime = 2;
        straight.accelerate = 10;
        straight.Init(new Vector3(0, 0, 100), 1);

        StandInEngine.RunFrames(50);
        Assert.Equal(8f, arc.transform.position.z, 2);
        Assert.Equal(0f, arc.transform.position.y, 2);
        Assert.Equal(5f, straight.transform.position.z, 2); // ½·10·1²
    }

    [Fact]
    public void AnIdleObstacleStartsItsLoopAtARandomTimeAndAChainEntryMovesWithoutTurning()
    {
        RunningGame();
        Random.InitState(1);
        GameObject idle = new GameObject("idle");
        Animation anim = idle.AddComponent<Animation>();
        anim.clip = new AnimationClip { name = "idle" };
        anim.AddClip(anim.clip, "idle");
        ObstacleComponent idler = idle.AddComponent<ObstacleComponent>();
        idler.animType = ObstacleAnimType.待机循环;
        idler.anim = anim;
        idler.animClip = new ObstacleAnimClip { name = "idle", speed = 1 };
        idler.Init();
        Assert.NotEqual(0f, anim["idle"].time);

        GameObject chain = new GameObject("chain");
        GameObject target = new GameObject("target");
        target.transform.SetParent(chain.transform);
        ObstacleComponent chained = chain.AddComponent<ObstacleComponent>();
        chained.animType = ObstacleAnimType.时间触发连环动画;
        chained.multiAnimTriggerData.activeTime = 100;
        chained.multiAnimList = new[] { new ObstacleMultiAnimData { animTarget = target, isMove = true, moveVec = new Vector3(0, 0, 5), moveTime = 1 } };
        PlayerControl.Instance.CurrentSpeed = 20;
        chained.Init();
        StandInEngine.RunFrames(60);
        Assert.True(target.transform.localPosition == new Vector3(0, 0, 5));

        // An endless sound on an obstacle with no model (obstacleTrans) gets no audio source; its Init still runs.
        ObstacleComponent humming = new GameObject("humming").AddComponent<ObstacleComponent>();
        humming.audioType = ObstacleAudioType.无限循环;
        humming.Init();
        Assert.Null(humming.audioSource);
    }
}
