// The level enemies' behaviour graph, which the game keeps as a PlayMaker asset: put into the enemy's view where the
// start builds the level's scene, in its plainest working form. Its variables are the ones the game's Enemy reads, its
// states are made of the game's enemy actions (the HutongGames actions) and the stand-in's built-in ones, and its
// transitions are named by the events the game's code sends (进入受伤状态, 进入被技能攻击, 技能进入3, FINISHED).
//   wait for the field → entrance (是否出场状态 cleared) → stand (hit? player near? move on the path)
//   → attack (wind-up, then Enemy.AttackPlayer, then a pause; a shooting enemy, whose view has a shootPoint, fires its
//   bullet, Enemy/EnemyBullet, with EnemyShoot at a player within 20 units) → back to stand;
//   hit (the one-frame 是否受伤 pulse or 进入受伤状态) → hurt check (ground or air) → EnemyFlyHurt (roll → EnemyRoll)
//   → death check (允许死亡) → EnemyDead → drop and count (Enemy.LostPickup, Enemy.PickupAngryEnergy) → recycle;
//   held by a skill (进入被技能攻击) until the skill lets go (技能进入3 or 进入受伤状态).
//   Its trigger box is switched on while it waits for its field and off as it dies (EnableCollider), as its death
//   effect plays (PlayParticles; StopParticles clears it for the enemy's next time out of the pool).
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

public static class EnemyGraph
{
    public static void PutIn(GameObject enemy)
    {
        PlayMakerFSM fsm = enemy.GetComponent<PlayMakerFSM>();
        FsmVariables vars = fsm.FsmVariables;
        if (vars.FindVariable("血量") != null) return;
        foreach (string name in new[] { "当前上升高度", "受伤最大高度", "受伤重力加速度", "受伤后退距离", "受伤水平加速度", "受伤冻结时间", "左边界", "右边界", "上边界" })
            vars.Add(new FsmFloat(name));
        foreach (string name in new[] { "血量", "攻击力", "出场ID", "耐力值", "最大耐力值" })
            vars.Add(new FsmInt(name));
        foreach (string name in new[] { "是否受伤", "是否吸怪", "是否滚动", "允许死亡", "是否在场内", "场是否已激活", "是否出场状态", "是否受伤状态", "是否教学" })
            vars.Add(new FsmBool(name));
        vars.Add(new FsmObject("移动路径"));

        Fsm graph = fsm.Fsm;
        FsmObject script = enemy.GetComponent<Enemy>();
        var model = new FsmOwnerDefault { GameObject = enemy.transform.Find("model").gameObject };
        FsmBool hurt = Bool(vars, "是否受伤");
        Transform muzzle = enemy.transform.Find("shootPoint");
        // Its trigger box (which the skills touch) is on while it lives and off once dead; its death effect plays as it dies
        // and is cleared when the enemy comes again from the pool.
        FsmObject box = enemy.GetComponent<BoxCollider>();
        FsmGameObject deadEffect = enemy.transform.Find("deadEffect").gameObject;
        graph.AddState("等待激活", new EnableCollider { component = box, enabled = true }, new StopParticles { gameObject = deadEffect },
            new BoolTest { boolVariable = Bool(vars, "场是否已激活"), isTrue = new FsmEvent("激活"), everyFrame = true });
        graph.AddState("出场", new PlayAnimation { gameObject = model, animName = "出场" });
        graph.AddState("出场结束", new SetBoolValue { boolVariable = Bool(vars, "是否出场状态"), boolValue = false });
        graph.AddState("待机", Hit(hurt), new EnemyMove { gameObject = new FsmOwnerDefault(), movePath = (FsmObject)vars.FindVariable("移动路径") },
            new EnemyDistanceCheck { checkType = EnemyDistanceCheckType.距离检测, minDistance = 0f, maxDistance = muzzle ? 20f : 3f, isInField = Bool(vars, "是否在场内"), finishEvent = new FsmEvent("攻击"), everyFrame = true });
        graph.AddState("攻击", Hit(hurt), muzzle ? new EnemyShoot { gameObject = model, animName = "攻击", keyframes = new FsmFloat[] { 0.5f }, damage = (FsmInt)vars.FindVariable("攻击力"),
            minAttackDis = 0f, maxAttackDis = 20f, shootPoint = muzzle.gameObject, bulletPrefab = Resources.Load<GameObject>("Enemy/EnemyBullet"), finishEvent = new FsmEvent("FINISHED") }
            : (FsmStateAction)new PlayAnimation { gameObject = model, animName = "攻击", finishEvent = new FsmEvent("FINISHED") });
        graph.AddState("攻击命中", new CallMethod { behaviour = script, methodName = "AttackPlayer", parameters = new object[] { HurtType.普通受伤 } });
        graph.AddState("攻击间隔", Hit(hurt), new Wait { time = 1.5f, finishEvent = new FsmEvent("FINISHED") });
        graph.AddState("受伤检测", new SetBoolValue { boolVariable = hurt, boolValue = false }, new SetBoolValue { boolVariable = Bool(vars, "是否受伤状态"), boolValue = true },
            new EnemyHurtCheck { curHeight = Float(vars, "当前上升高度"), height = Float(vars, "受伤最大高度"), value = 0f, equal = new FsmEvent("地面"), lessThan = new FsmEvent("地面"), greaterThan = new FsmEvent("空中") });
        graph.AddState("地面受伤", Hit(hurt), FlyHurt(vars, model, "受伤", "受伤"));
        graph.AddState("空中受伤", Hit(hurt), FlyHurt(vars, model, "击飞", "下落"));
        graph.AddState("翻滚", new EnemyRoll { gameObject = model, animName = "翻滚", animLoopCount = 1, distance = 2f, leftSide = Float(vars, "左边界"),
            rightSide = Float(vars, "右边界"), isRoll = Bool(vars, "是否滚动"), facePlayerRate = 0.5f, finishEvent = new FsmEvent("受伤结束") });
        graph.AddState("死亡检测", new BoolTest { boolVariable = Bool(vars, "允许死亡"), isTrue = new FsmEvent("死亡"), isFalse = new FsmEvent("恢复") });
        graph.AddState("恢复", new SetBoolValue { boolVariable = Bool(vars, "是否受伤状态"), boolValue = false });
        graph.AddState("被技能攻击", new EnemySkillPause());
        graph.AddState("死亡", new EnableCollider { component = box, enabled = false }, new PlayParticles { gameObject = deadEffect, delay = 0f, autoInactive = true },
            new EnemyDead { gameObject = model, animName = "死亡", curHeight = Float(vars, "当前上升高度"), gravity = Float(vars, "受伤重力加速度"), finishEvent = new FsmEvent("FINISHED") });
        graph.AddState("掉落", new CallMethod { behaviour = script, methodName = "LostPickup" }, new CallMethod { behaviour = script, methodName = "PickupAngryEnergy" });
        graph.AddState("回收", new CallMethod { behaviour = script, methodName = "Recycle" });

        graph.AddTransition("等待激活", "激活", "出场");
        graph.AddTransition("出场", "FINISHED", "出场结束");
        graph.AddTransition("出场结束", "FINISHED", "待机");
        graph.AddTransition("待机", "攻击", "攻击");
        graph.AddTransition("攻击", "FINISHED", muzzle ? "攻击间隔" : "攻击命中");
        graph.AddTransition("攻击命中", "FINISHED", "攻击间隔");
        graph.AddTransition("攻击间隔", "FINISHED", "待机");
        graph.AddTransition("受伤检测", "地面", "地面受伤");
        graph.AddTransition("受伤检测", "空中", "空中受伤");
        foreach (string state in new[] { "地面受伤", "空中受伤" })
        {
            graph.AddTransition(state, "翻滚", "翻滚");
            graph.AddTransition(state, "受伤结束", "死亡检测");
        }
        graph.AddTransition("翻滚", "受伤结束", "死亡检测");
        graph.AddTransition("死亡检测", "死亡", "死亡");
        graph.AddTransition("死亡检测", "恢复", "恢复");
        graph.AddTransition("恢复", "FINISHED", "待机");
        graph.AddTransition("被技能攻击", "技能进入3", "空中受伤");
        graph.AddTransition("死亡", "FINISHED", "掉落");
        graph.AddTransition("掉落", "FINISHED", "回收");
        // A hit, the game's hurt event or a skill reaches the enemy in every state where it enters (a tutorial enemy's
        // skill), stands, fights or is hurt.
        foreach (string state in new[] { "出场", "待机", "攻击", "攻击间隔", "地面受伤", "空中受伤", "被技能攻击" })
        {
            graph.AddTransition(state, "受伤", "受伤检测");
            graph.AddTransition(state, "进入受伤状态", "受伤检测");
            graph.AddTransition(state, "进入被技能攻击", "被技能攻击");
        }
    }

    // The one-frame hit pulse that Enemy.OnHurt sets, tested every frame.
    static BoolTest Hit(FsmBool hurt) { return new BoolTest { boolVariable = hurt, isTrue = new FsmEvent("受伤"), everyFrame = true }; }

    static EnemyFlyHurt FlyHurt(FsmVariables vars, FsmOwnerDefault model, string up, string down)
    {
        return new EnemyFlyHurt { gameObject = model, upAnimName = up, downAnimName = down, curHeight = Float(vars, "当前上升高度"), height = Float(vars, "受伤最大高度"),
            gravity = Float(vars, "受伤重力加速度"), distance = Float(vars, "受伤后退距离"), accelerate = Float(vars, "受伤水平加速度"), isAbsorb = Bool(vars, "是否吸怪"),
            checkAnimPlaying = true, isRoll = Bool(vars, "是否滚动"), rollEvent = new FsmEvent("翻滚"), finishEvent = new FsmEvent("受伤结束") };
    }

    static FsmBool Bool(FsmVariables vars, string name) { return (FsmBool)vars.FindVariable(name); }
    static FsmFloat Float(FsmVariables vars, string name) { return (FsmFloat)vars.FindVariable(name); }
}
