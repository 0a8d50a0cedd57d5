// The PK fight (scene 3), entered from the PK's main panel as the player starts it, and the rules it rests on.
using UnityEngine;
using Xunit;

public class PKTests : EngineTest
{
    // The fight's start saves the opponent; the PK scene builds and the opponent takes those values; the
    // player's attacks drop its blood; the opponent's skills hurt the player, and the fight reaches its result.
    [Fact]
    public void TheFightStartBuildsThePKSceneAndTheDuelReachesItsResult()
    {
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
            return GameObject.Find(PKResultPanel.Name) != null;
        }, 30000));
        Assert.False(PlayerControl.Instance.hasWin);   // with these choices the opponent's skills win it
    }

    [Fact]
    public void TheOpponentsTuningIsItsRankGroups()
    {
        Assert.Equal(RankEnum.倔强青铜II, PKAIGroupManager.instance.GetPKAIConfig(RankEnum.倔强青铜I).pkGroup);
        Assert.Equal(RankEnum.荣耀黄金II, PKAIGroupManager.instance.GetPKAIConfig(RankEnum.尊贵铂金I).pkGroup);
        Assert.Equal(RankEnum.永恒钻石II, PKAIGroupManager.instance.GetPKAIConfig(RankEnum.永恒钻石I).pkGroup);
    }
}
