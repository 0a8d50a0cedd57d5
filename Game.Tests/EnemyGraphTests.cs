// Level 1's enemies acting through their behaviour graph (Host/EnemyGraph.cs), played with the start's input lines.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyGraphTests : GameSceneTest
{
    internal static Enemy EnemyNo(int id) { return Object.FindObjectsOfType<Enemy>().First(e => e.name.StartsWith("Enemy_" + id)); }

    [Fact]
    public void AnEnemyHitUntilDeadDiesDropsItsPickupsAndCountsTowardTheLevelsGoal()
    {
        EnterLevel();
        InputLines.Run(new[] { "swipe right 2.2" });
        Enemy enemy = EnemyNo(1);
        for (int i = 0; i < 15 && enemy.skillCurHP.Value > 0; i++) InputLines.Run(new[] { "attack", "wait 0.4" });
        Assert.Equal(0, enemy.skillCurHP.Value);
        Assert.True(StandInEngine.RunUntil(() => Object.FindObjectsOfType<PickupSpawn>().Length > 0, 300));
        Assert.True(StandInEngine.RunUntil(() => !enemy.gameObject.activeSelf, 300));
        Assert.Equal(1, GameDataManager.getVali(G_DataType.BASIC_SCORE));
    }

    [Fact]
    public void AnEnemyThePlayerComesNearAttacksHim()
    {
        EnterLevel();
        InputLines.Run(new[] { "swipe right 2.2" });
        float blood = PlayerControl.Instance.shipsContrl.healthy.HPPercent();
        InputLines.Run(new[] { "wait 2" });
        Assert.True(PlayerControl.Instance.shipsContrl.healthy.HPPercent() < blood);
    }

    [Fact]
    public void AnEnemyBeforeItsFieldIsActiveIgnoresHits()
    {
        EnterLevel();
        InputLines.Run(new[] { "swipe right 0.3" }); // the field opens where the runner meets it, z 32
        Enemy enemy = EnemyNo(1);
        Assert.Contains(enemy.IFsm.Fsm.ActiveStateName, new[] { "等待激活", "出场" });
        Assert.False(enemy.OnHurt(new PlayerAttackData { damageMultiple = 1f }, false, 0));
        Assert.Equal(60, enemy.skillCurHP.Value);
    }
}

// The player's skills and special attack in level 1's run, reaching the enemies through their graph.
public class RunSkillTests : GameSceneTest
{
    [Fact]
    public void APropButtonCastsOnlyAnOwnedSkillWhichHurtsTheEnemiesItReaches()
    {
        EnterLevel();
        InputLines.Run(new[] { "swipe right 0.5", "wait 1", "tap GameRunUI OnClickSkill 1" });
        Assert.False(SkillManage.isSkill()); // 激光炮 is not owned yet
        ItemManager.instance.AddItem(301, 1);
        InputLines.Run(new[] { "tap GameRunUI OnClickSkill 1" });
        Assert.True(SkillManage.isType(SkillManage.TypeSkill.激光炮));
        InputLines.Run(new[] { "wait 3" });
        Assert.True(EnemyGraphTests.EnemyNo(1).skillCurHP.Value < 60);
    }

    // 飓风 lets the enemy it killed fall to the road (the Ground layer) and go to its graph's death.
    [Fact]
    public void ASkillThatKillsOnTheGroundLetsItsEnemyDieAndCount()
    {
        EnterLevel();
        ItemManager.instance.AddItem(307, 1);
        InputLines.Run(new[] { "swipe right 0.5", "wait 1", "tap GameRunUI OnClickSkill 7" });
        Assert.True(StandInEngine.RunUntil(() => GameDataManager.getVali(G_DataType.BASIC_SCORE) > 0, 300));
    }

    // The prop button keeps the skill's cool-down (its cdTimeStr at its level), as the PK opponent does.
    [Fact]
    public void ASecondCastWithinTheCoolDownIsRefused()
    {
        EnterLevel();
        ItemManager.instance.AddItem(301, 1);
        UIInterface game = LTUIInterface.instance.mInf;
        Assert.True(game.UseRoleSkill(1, true));
        InputLines.Run(new[] { "wait 5" });
        Assert.False(SkillManage.isSkill());
        Assert.False(game.UseRoleSkill(1, true)); // 20 s at level 1
    }

    [Fact]
    public void TheSpecialAttackPlaysTheWeaponsOwnAndHitsTheEnemy()
    {
        EnterLevel();
        InputLines.Run(new[] { "wait 2", "swipe right 1", "wait 1.5", "swipe right 0.4" });
        // released as soon as the player may (not while hurt by the traps and bombs around)
        Assert.True(StandInEngine.RunUntil(() => LTUIInterface.instance.mInf.roleReleaseSpecialAttack(), 200));
        InputLines.Run(new[] { "wait 1" });
        Assert.Equal(1, PlayerControl.Instance.shipsContrl.weaponId); // the role's first weapon, set on the way in
        Assert.True(EnemyGraphTests.EnemyNo(1).skillCurHP.Value < 60);
    }
}
