using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.UI;

public enum SkillTypeV2  
{  
        /// <summary>
        /// None is 0, so an unset or default field reads as no skill.
        /// </summary>
        None = 0,
	    SpeedUp = 1,
	    Fly = 2,
	    Magnet = 3,
	    GrowUp= 4,
	    ClearObstacle=5,
	    Resurrect=6,
	    DeathGoOn=7,
	    ObstacleToGold=8,
	    Shield=9,

}  

public interface UIBigWheelInf{
	void OpenShop(int itemId);
}
public interface UIGuessInf{
	void OpenShop(int itemId);
	string GetUserIdFromLocal();
	bool GetGuessResultFromServer(int guessConfigId);
	void ConnectServerToGetGuessResult(string userid,int guessConfigId);
	void DoGetBigReward();
	void SendEmailToPlayer();
}
public enum TypeActivity
{
	Fish,          //捕鱼    
	Shoot,         //射击
	Run,           //跑酷
}
public enum ShowCustom{
	/// <summary>
	/// Values are explicit and not consecutive, so a new category needs its own explicit number.
	/// </summary>
	Role = 2,      //角色定制
	Weapon = 3,    //武器定制
	Pet = 4,       //宠物定制
	Wing = 107,    //翅膀定制     
}
public class UIMainBottomButtonData{
	public UIMainBottomButtonType type;
	/// <summary>
	/// Holds the purchasable item that the bottom button acts on, paired with the button's state in
	/// type.
	/// </summary>
	public IPayData item;
}
#region 任务系统
public enum RandomMissionType
{
	None,
	Xiaobai,
	TresureBox,
	CoinBag,
	PropItem,
	PlayerRank,

}
public enum TypeFishBuySell{  //捕鱼购买或者出售
	Buy,
	Sell,
}
public enum TypeChannel{
	Type360,
}
#endregion

#region  排行榜系统
//玩家天梯排行枚举
public enum RankEnum{
	/// <summary>
	/// Tier values are ordered from 1 (lowest) to 11 (highest), so comparing or sorting by the
	/// numeric value ranks players.
	/// </summary>
	倔强青铜II =1,
		倔强青铜I = 2,
		秩序白银II = 3 ,
		秩序白银I = 4,
		荣耀黄金II = 5,
		荣耀黄金I = 6,
		尊贵铂金II = 7,
		尊贵铂金I = 8,
		永恒钻石II = 9,
		永恒钻石I = 10,
		最强王者 = 11
}
#endregion

#if false // declared again in UIModelHelper.cs, whose copy is the one built
/// <summary>
/// 商店打开类型
/// </summary>
public enum TypeModelShow
{
	Default,
	Special,//预定义的
	SpecielEquipment,
    SpeciclPet,
	 SpeciclPetTrue,
}
#endif
/// <summary>
/// 领取奖励类型. 目前只有金币和钻石. 会员的话,比较特殊. 因为它涉及的东西比较多.
/// </summary>
public enum RewardType
{
	/// <summary>
	/// Keep the member order; code that stores this as an int relies on Coin being 0 and Score
	/// being 1.
	/// </summary>
	Coin,
	Score,
}
/// <summary>
/// 皮肤底部按钮类型
/// </summary>
public enum UIBottomButtonType {
	Normal, Off, Equiped,
}
/// <summary>
///主界面底部按钮类型
/// </summary>
public enum UIMainBottomButtonType {
	Normal,
	Equiped,
	 Unequiped,
	Upgrade
}
/// <summary>
/// 属性类型.
/// </summary>
public enum UIPropType {
	血量, 攻击, 防御
}
