/*
 * Offers the iOS logging bridge through one lazily created object, so game code can call instance
 * methods instead of IOSLogSDK's static wrappers. Each method forwards its argument unchanged to
 * the matching IOSLogSDK method, and that method applies the iPhone platform check. The manager
 * holds no state of its own apart from its single instance.
 */
using UnityEngine;

public class IOSLogSDKManager
{
	/// <summary>
	/// This field is created on the first read of Instance and kept afterwards, since nothing here
	/// resets it.
	/// </summary>
	private static IOSLogSDKManager _instance;
	
	/// <summary>
	/// The private constructor means Instance is the only way to obtain an object of this class.
	/// </summary>
	private IOSLogSDKManager ()
	{}

	public static IOSLogSDKManager Instance
	{
		get
		{
			// The first read creates the object, and every later read returns that same object.
			if (_instance == null)
			{
				_instance = new IOSLogSDKManager();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Setup goes through IOSLogSDK.InitLog, which does nothing unless running as an iPhone player.
	/// </summary>
	public void InitLog(int logType)
	{
		IOSLogSDK.InitLog(logType);
	}

	/// <summary>
	/// Unlike the static SendLog, the callback has no default here. Passing null still keeps
	/// whatever callback an earlier send stored.
	/// </summary>
	public void SendLog(int logType, OnServerCallback callback)
	{
		IOSLogSDK.SendLog(logType, callback);
	}

	public void SetDeathScore(int score)
	{
		IOSLogSDK.SetDeathScore(score);
	}

	public void SetDeathDistance(int distance)
	{
		IOSLogSDK.SetDeathDistance(distance);
	}

	/// <summary>
	/// This method forwards to IOSLogSDK.SetDeathRoadName, which in turn calls the native symbol
	/// spelled SetDeadRoadName.
	/// </summary>
	public void SetDeathRoadName(int deadRoadName)
	{
		IOSLogSDK.SetDeathRoadName(deadRoadName);
	}

	public void SetDeathRevieveCount(int revieveCount)
	{
		IOSLogSDK.SetDeathRevieveCount(revieveCount);
	}

	public void SetDeathItemCosts(string itemCosts)
	{
		IOSLogSDK.SetDeathItemCosts(itemCosts);
	}

	public void SetDeathDiamondNum(int diamondNum)
	{
		IOSLogSDK.SetDeathDiamondNum(diamondNum);
	}

	public void SetDeathResult(int result)
	{
		IOSLogSDK.SetDeathResult(result);
	}

	/// <summary>
	/// SetDeathItems passes its text through untouched, like every string setter in this class.
	/// </summary>
	public void SetDeathItems(string items)
	{
		IOSLogSDK.SetDeathItems(items);
	}
	public void SetDeathGameStar(int gameStar)
	{
		IOSLogSDK.SetDeathGameStar(gameStar);
	}

	public void SetDeathCoinCollection(int coinCollection)
	{
		IOSLogSDK.SetDeathCoinCollection(coinCollection);
	}

	public void SetDeathGameTime(int gameTime)
	{
		IOSLogSDK.SetDeathGameTime(gameTime);
	}

	public void SetDeathPath(int path)
	{
		IOSLogSDK.SetDeathPath(path);
	}

	public void SetDeathHeroId(string heroId)
	{
		IOSLogSDK.SetDeathHeroId(heroId);
	}

	public void SetDeathParam(string param)
	{
		IOSLogSDK.SetDeathParam(param);
	}

	public void SetDeathParam2(string param2)
	{
		IOSLogSDK.SetDeathParam2(param2);
	}
	public void SetConsumeItemId(int itemId)
	{
		IOSLogSDK.SetConsumeItemId(itemId);
	}

	public void SetConsumeDistance(int distance)
	{
		IOSLogSDK.SetConsumeDistance(distance);
	}

	public void SetConsumeMaxLevel(int maxLevel)
	{
		IOSLogSDK.SetConsumeMaxLevel(maxLevel);
	}

	public void SetConsumeCardNum(int cardNum)
	{
		IOSLogSDK.SetConsumeCardNum(cardNum);
	}

	public void SetConsumeDiamondNum(int diamondNum)
	{
		IOSLogSDK.SetConsumeDiamondNum(diamondNum);
	}

	public void SetConsumePath(int path)
	{
		IOSLogSDK.SetConsumePath(path);
	}

	public void SetConsumeHeroId(string heroId)
	{
		IOSLogSDK.SetConsumeHeroId(heroId);
	}

	/// <summary>
	/// The method name is spelled SetConsuemParam, and callers must use that spelling. It still
	/// forwards to IOSLogSDK.SetConsumeParam.
	/// </summary>
	public void SetConsuemParam(string param)
	{
		IOSLogSDK.SetConsumeParam(param);
	}

	public void SetConsumeParam2(string param2)
	{
		IOSLogSDK.SetConsumeParam2(param2);
	}

	/// <summary>
	/// Money stays a float all the way to native code, with the same precision limits as in
	/// IOSLogSDK.
	/// </summary>
	public void SetChargeMoney(float money)
	{
		IOSLogSDK.SetChargeMoney(money);
	}

	public void SetChargeId(int id)
	{
		IOSLogSDK.SetChargeId(id);
	}

	public void SetChargeLevel(int level)
	{
		IOSLogSDK.SetChargeLevel(level);
	}

	public void SetChargeMaxLevel(int maxLevel)
	{
		IOSLogSDK.SetChargeMaxLevel(maxLevel);
	}

	public void SetChargePath(int path)
	{
		IOSLogSDK.SetChargePath(path);
	}

	public void SetChargeHeroId(string heroId)
	{
		IOSLogSDK.SetChargeHeroId(heroId);
	}

	public void SetChargeParam(string param)
	{
		IOSLogSDK.SetChargeParam(param);
	}

	public void SetChargeParam2(string param2)
	{
		IOSLogSDK.SetChargeParam2(param2);
	}

	public void SetClickPage(int page)
	{
		IOSLogSDK.SetClickPage(page);
	}

	public void SetClickId(int id)
	{
		IOSLogSDK.SetClickId(id);
	}

	public void SetClickHeroId(string heroId)
	{
		IOSLogSDK.SetClickHeroId(heroId);
	}

	public void SetClickParam(string param)
	{
		IOSLogSDK.SetClickParam(param);
	}

	public void SetClickParam2(string param2)
	{
		IOSLogSDK.SetClickParam2(param2);
	}

	/// <summary>
	/// The output setters are independent calls, so their order here carries no meaning.
	/// </summary>
	public void SetOutputType(int type)
	{
		IOSLogSDK.SetOutputType(type);
	}

	public void SetOutputItems(string items)
	{
		IOSLogSDK.SetOutputItems(items);
	}

	public void SetOutputGameMode(int gameMode)
	{
		IOSLogSDK.SetOutputGameMode(gameMode);
	}

	public void SetOutputParam(string param)
	{
		IOSLogSDK.SetOutputParam(param);
	}

	public void SetOutputParam2(string param2)
	{
		IOSLogSDK.SetOutputParam2(param2);
	}

	public void SetSnapHeroId(string heroId)
	{
		IOSLogSDK.SetSnapHeroId(heroId);
	}

	public void SetSnapType(int type)
	{
		IOSLogSDK.SetSnapType(type);
	}

	public void SetSnapItems(string items)
	{
		IOSLogSDK.SetSnapItems(items);
	}

	public void SetSnapLevel(int level)
	{
		IOSLogSDK.SetSnapLevel(level);
	}

	public void SetSnapPetId(string petId)
	{
		IOSLogSDK.SetSnapPetId(petId);
	}

	public void SetSnapParam(string param)
	{
		IOSLogSDK.SetSnapParam(param);
	}

	public void SetSnapParam2(string param2)
	{
		IOSLogSDK.SetSnapParam2(param2);
	}
	/// <summary>
	/// The page setters forward the type as an int and the from, to, remark and params as strings.
	/// </summary>
	public void SetPageType(int type)
	{
		IOSLogSDK.SetPageType(type);
	}

	public void SetPageFrom(string from)
	{
		IOSLogSDK.SetPageFrom(from);
	}

	public void SetPageTo(string to)
	{
		IOSLogSDK.SetPageTo(to);
	}

	public void SetPageRemark(string remark)
	{
		IOSLogSDK.SetPageRemark(remark);
	}

	public void SetPageParam(string param)
	{
		IOSLogSDK.SetPageParam(param);
	}

	public void SetPageParam2(string param2)
	{
		IOSLogSDK.SetPageParam2(param2);
	}
}
