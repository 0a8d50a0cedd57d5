using UnityEngine;

public class BigLevelData
{
    public const int TYPE_NORMAL = 0;//普通关卡
    public const int TYPE_ACTIVITY = 1;//活动关卡
    public int levelID;
    public string levelName;
    public int levelState;//0代表未开 1代表已解锁但是未完全通关，2代表已经完全通关 （3代表普通关最2后面的解锁活动关的状态，作用仅仅为解锁一个光效）
    /// <summary>
    /// Defaults to TYPE_NORMAL; TYPE_ACTIVITY marks an activity level.
    /// </summary>
    public int type=TYPE_NORMAL;//关卡类型
}
