using System;

/// <summary>
/// Serializable so role rows can be stored and loaded as data; price and the five attributes are
/// strings, so convert them before doing arithmetic.
/// </summary>
[Serializable]
public class RoleModel
{
    public int ID;
    /// <summary>
    /// 显示的名字
    /// </summary>
    public string name;
    //买一个角色的价格
    public string price;
    /// <summary>
    /// 技能1
    /// </summary>
    public string skill;
    /// <summary>
    /// 角色的描述
    /// </summary>
    public string description;
    /// <summary>
    /// 力量
    /// </summary>
    public string attr1;
    /// <summary>
    /// 敏捷
    /// </summary>
    public string attr2;
    /// <summary>
    /// 智力
    /// </summary>
    public string attr3;
    /// <summary>
    /// 移动速度
    /// </summary>
    public string attr4;
    /// <summary>
    /// 跳跃速度
    /// </summary>
    public string attr5;
}
