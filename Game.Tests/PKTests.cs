// The PK fight (scene 3), entered from the PK's main panel as the player starts it, and the rules it rests on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PKTests : EngineTest
{
    // The fight's start saves the opponent; the PK scene builds and the opponent takes those values; the
    // player's attacks drop its blood; the opponent's skills hurt the player, and the fight reaches its result.
    // The camera box flashes white at the start (CameraBlur) and its main camera shakes (smooth shake 1, the combo's third hit).
    [Fact]
    public void TheFightStartBuildsThePKSceneAndTheDuelReachesItsResult()
    {
        PlayerPrefs.SetInt("IsPKTutorial", 0); // a player past the PK tutorial
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
        StandInEngine.RunSeconds(3);   // the loading screen opens the menus
        ChallengeManager.IsRegistered = true;
        ChallengeManager.EnemyRank = new PKEnemyRank { rankEnum = RankEnum.倔强青铜I };
        PKGameMainPanel.Show(false, 0);
        Random.InitState(1);   // the opponent's choices
        PKGameMainPanel.instance.OnClickStart();
        StandInEngine.RunFrames(30);
        Assert.True(GameControl.instance.isPKMode);
        PKAIControl ai = PKAIControl.Instance;
        Assert.Equal(1000, ai.maxHP);
        Assert.Equal(1000, ai.curHP);
        Assert.Equal(20f, ai.attack);   // the base 10 and the role's first weapon at its first level
        Assert.Equal(0.1f, ai.critRate);
        Assert.Equal(-1, GameControl.instance.PKAIPetID);
        Assert.Equal(1, GameControl.instance.PKWeaponId);

        Assert.True(StandInEngine.RunUntil(() => CameraFollow.Instance.cameraBlur.enabled, 100));

        // The player attacks (the run panel's attack) whenever the opponent is within reach.
        UIInterface game = LTUIInterface.instance.mInf;
        Assert.True(StandInEngine.RunUntil(() =>
        {
            if (Mathf.Abs(ai.trans.position.z - PlayerControl.Instance.trans.position.z) <= 3f) game.roleReleaseAttackSkill();
            return ai.curHP < 1000;
        }, 1500));
        Assert.True(StandInEngine.RunUntil(() =>
        {
            if (Mathf.Abs(ai.trans.position.z - PlayerControl.Instance.trans.position.z) <= 3f) game.roleReleaseAttackSkill();
            return CameraFollow.Instance.cam[0].transform.localPosition != Vector3.zero;
        }, 1500));
        Assert.True(StandInEngine.RunUntil(() =>
        {
            // the attack button goes with the run panel at the fight's end
            if (!GameControl.instance.PKEND && Mathf.Abs(ai.trans.position.z - PlayerControl.Instance.trans.position.z) <= 3f) game.roleReleaseAttackSkill();
            return GameObject.Find(PKResultPanel.Name) != null;
        }, 30000));
        // With these choices the player wins it: attacks whenever it is within reach keep the opponent flinching
        // (the PK combo's hits leave it on the ground).
        Assert.True(PlayerControl.Instance.hasWin);
    }

    // The fight entered from the PK main panel's start, the player having these PK points.
    static PKAIControl StartFight(int points, int highPoint)
    {
        PlayerPrefs.SetInt("IsPKTutorial", 0);
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
        StandInEngine.RunSeconds(3);
        ChallengeManager.IsRegistered = true;
        ChallengeManager.PlayerPoint = points;
        ChallengeManager.HighPoint = highPoint;
        ChallengeManager.UserRank = RankLogic.instance.GetRankByScore(points);
        ChallengeManager.UserHighestRank = RankLogic.instance.GetRankByScore(highPoint);
        PKGameMainPanel.Show(false, 0);
        Random.InitState(1);
        PKGameMainPanel.instance.OnClickStart();
        StandInEngine.RunFrames(30);
        return PKAIControl.Instance;
    }

    // The opponent casts its skill (its rank group's odds, after the opening cooldown) facing the player, and
    // the skill's effect hurts the player (SkillCollider on the Player layer, PlayerControl.OnHurtSkill).
    [Fact]
    public void ASkillOfTheOpponentHurtsThePlayer()
    {
        PKAIControl ai = StartFight(0, 0);
        Healthy blood = PlayerControl.Instance.shipsContrl.healthy;
        Assert.True(StandInEngine.RunUntil(() => ai.IsPKSkilling(), 30000));
        int before = blood.HealthyValue;
        Assert.True(StandInEngine.RunUntil(() => blood.HealthyValue < before || !ai.IsPKSkilling(), 3000));
        Assert.True(blood.HealthyValue < before);
    }

    // A win gives its points once (the winner's pose shows the result again every 4 s), raises the rank,
    // and the PK main panel shows both on return.
    [Fact]
    public void AWinRaisesThePointsAndTheRankShownOnThePKMainPanel()
    {
        PKAIControl ai = StartFight(60, 60);
        ai.curHP = 1;
        UIInterface game = LTUIInterface.instance.mInf;
        Assert.True(StandInEngine.RunUntil(() =>
        {
            // the attack button goes with the run panel at the fight's end
            if (!GameControl.instance.PKEND && Mathf.Abs(ai.trans.position.z - PlayerControl.Instance.trans.position.z) <= 3f)
                game.roleReleaseAttackSkill();
            return GameObject.Find(PKResultPanel.Name) != null;
        }, 30000));
        Assert.True(PlayerControl.Instance.hasWin);
        StandInEngine.RunSeconds(10);
        Assert.Equal(160, ChallengeManager.PlayerPoint);
        Assert.Equal(160, ChallengeManager.HighPoint);
        Assert.Equal(RankEnum.倔强青铜I, ChallengeManager.UserRank);
        Assert.Equal(RankEnum.倔强青铜I, ChallengeManager.UserHighestRank);

        GameObject.Find(PKResultPanel.Name).GetComponent<PKResultPanel>().OnClickBack();
        StandInEngine.RunFrame();
        UIMain.instance.OnClickPK();
        Assert.Equal("160", PKGameMainPanel.instance.m_textPoint.text);
        Assert.Equal("倔强青铜I", PKGameMainPanel.instance.m_textRank.text);
    }

    // A loss takes points, never below 0; the highest points and rank stay.
    [Fact]
    public void ALossLowersThePointsNotBelowZero()
    {
        StartFight(30, 250);
        PlayerControl.Instance.shipsContrl.healthy.HealthyValue = 1;
        Assert.True(StandInEngine.RunUntil(() => GameObject.Find(PKResultPanel.Name) != null, 30000));
        Assert.True(PKAIControl.Instance.hasWin);
        Assert.Equal(0, ChallengeManager.PlayerPoint);
        Assert.Equal(250, ChallengeManager.HighPoint);
        Assert.Equal(RankEnum.倔强青铜II, ChallengeManager.UserRank);
        Assert.Equal(RankEnum.秩序白银II, ChallengeManager.UserHighestRank);
    }

    // The opponent decides again after each combo, whichever step it ends on (the controller's transitions), so
    // the duel of a player who does nothing ends in his loss.
    [Fact]
    public void AnIdlePlayersDuelEndsInALoss()
    {
        StartFight(0, 0);
        Random.InitState(2);   // choices with which a combo ends on its second or third step
        Assert.True(StandInEngine.RunUntil(() => GameObject.Find(PKResultPanel.Name) != null, 30000));
        Assert.True(PKAIControl.Instance.hasWin);
    }

    // The player's tornado (火龙卷) hurts an opponent held in its reach once every PKAttackCD (0.3 s), through
    // both of its stages.
    [Fact]
    public void TheTornadoHurtsTheOpponentOncePerItsDuelTick()
    {
        PKAIControl ai = StartFight(0, 0);
        GameControl.instance.isStopPKAISkill = true;
        ai.maxHP = ai.curHP = 1000000;
        SkillBase skill = SkillBase.create(SkillManage.TypeSkill.火龙卷, SkillManager.instance.getSkillAttrsBySkillID(6), true, false, s => { });
        skill.initSkill();
        int hits = 0;
        float seconds = 0f;
        while (!skill.isFinish && seconds < 10f)
        {
            ai.trans.position = PlayerControl.Instance.trans.position + new Vector3(0f, 0f, 0.5f);
            int before = ai.curHP;
            StandInEngine.RunFrames(1);
            seconds += Time.deltaTime;
            if (ai.curHP < before) hits++;
        }
        Assert.True(skill.isFinish);
        Assert.InRange(hits, 1, seconds / 0.3f + 1);
    }

    // The finisher is paid with the rage the fight fills.
    [Fact]
    public void TheFinisherIsRefusedBelowFullRage()
    {
        StartFight(0, 0);
        Assert.True(StandInEngine.RunUntil(() => PlayerControl.Instance.isPKStartGame, 1000));
        Assert.False(LTUIInterface.instance.mInf.roleReleasePKFinishAttack());
        PlayerControl.Instance.angerPower = 100;
        Assert.True(LTUIInterface.instance.mInf.roleReleasePKFinishAttack());
    }

    // A new player's first PK fight runs its tutorial (roll, attack, defend, end) through the path's input to its
    // end, where the opponent is let go; the next fight shows none (the saved IsPKTutorial).
    [Fact]
    public void ThePKTutorialRunsToItsEndAndIsNotShownAgain()
    {
        string[] path = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "../../../../Host/pk-path.txt"));
        Program.Run(path.TakeWhile(line => !line.StartsWith("attack 300")));
        Assert.False(TutorialManager.instance.isTutorial);
        Assert.False(PKAIControl.Instance.stopAttack);
        Assert.Equal(0, PlayerPrefs.GetInt("IsPKTutorial", 1));

        Program.Run(new[] { "wait 3", "tap SelectModelUI OnClickStart", "tap UIMain OnClickPK", "tap PKGameMainPanel OnClickStart", "wait 7" });
        Assert.True(PlayerControl.Instance.isPKStartGame);
        Assert.False(TutorialManager.instance.isTutorial);
        Assert.DoesNotContain(PKGameRunPanel.instance.m_teachUI.m_listTeaching, step => step.activeSelf);
    }

    [Fact]
    public void TheOpponentsTuningIsItsRankGroups()
    {
        Assert.Equal(RankEnum.倔强青铜II, PKAIGroupManager.instance.GetPKAIConfig(RankEnum.倔强青铜I).pkGroup);
        Assert.Equal(RankEnum.荣耀黄金II, PKAIGroupManager.instance.GetPKAIConfig(RankEnum.尊贵铂金I).pkGroup);
        Assert.Equal(RankEnum.永恒钻石II, PKAIGroupManager.instance.GetPKAIConfig(RankEnum.永恒钻石I).pkGroup);
    }
}
