/// <summary>
/// Integer pay codes laid out in numeric blocks. The pet block starts at 170 and the in-level
/// stamina block at 230. In each block, the start constant has the same value as the first item
/// code in it (170 and 230). A separate END constant marks where each block's range stops (220 and
/// 250).
/// </summary>
public class PayCodes
{
    public const int PAY_RESURRECT = 30;        //花钱复活
    public const int PAY_RESURRECT_DIAMOND = 34;//钻石复活
    public const int PAY_BUY_PROP = 40;         //购买道具
    public const int PAY_GIFT_BOX = 50;         //礼包
    public const int PAY_SHOP = 100;            //商店
    public const int PAY_LOTTERY = 130;         //抽卡
    public const int PAY_SKILL = 150;           //原技能
    public const int PAY_PET_MODULES = 170;     //宠物部分
    public const int PAY_BUY_EGG_NORMAL = 170;  //购买普通蛋
    public const int PAY_BUY_FOOD1 = 171;       //购买饲料1
    public const int PAY_BUY_FOOD2 = 172;       //购买饲料2
    public const int PAY_BUY_PET_NET = 173;     //购买圈子
    public const int PAY_EVOLUE_PET = 174;      //进化宠物
    public const int PAY_EVOLUE_PET_SUPER = 175;//进化kuangzhijingji
    public const int PAY_BUY_EGG_Super = 176;   //购买豪华蛋
    public const int PAY_PET_MODULES_END = 220;  //宠物部分
    public const int PAY_GAME_LEVEL_MODULES = 230;//游戏内物理购买体力
    public const int PAY_GAME_LEVEL_PHYSIC_COIN = 230;//游戏内物理购买金币体力
    public const int PAY_GAME_LEVEL_PHYSIC_DIAMOND = 231;//游戏内物理购买钻石体力
    public const int PAY_GAME_LEVEL_MODULES_END = 250;//游戏内物理购买体力
}
