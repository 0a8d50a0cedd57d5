using UnityEngine;

/// <summary>
/// Values start at 1, so zero matches no member.
/// </summary>
public enum LevelType
{
    KillEnemy = 1,//杀敌人数量(击杀XX个敌人)
    Protect = 2,//保护动物
    KillSpecialEnemy = 3,//击杀特殊怪(击杀XX个BoomMan)
    KillBoss = 4,//击杀BOSS(击杀XXBoss)
    HoldTime = 5,//持续生存时间(持续XX秒)
    GetPickUp = 6,//获得道具数量(累计获得XX金币)
    ChallengLv = 7,//挑战关卡(挑战第XX关)
    Enemy = KillEnemy,
    Defend = Protect,
    Time = HoldTime,
}
