/*
 * Bridges the game's analytics logging to native functions linked into the iOS player. The data is
 * grouped as death, consume, charge, click, output, snap and page fields. Each static wrapper
 * checks that the game runs as an iPhone player before calling its native entry point, so on every
 * other platform, the editor included, the call does nothing. The setters each pass a single field
 * value, and SendLog passes only a log type with no field data. SendLog can store a callback in a
 * static field, and requestSendLogFinished later hands a returned string to whichever callback is
 * stored there.
 */
using UnityEngine;
using AOT;
using System.Runtime.InteropServices;


/// <summary>
/// Every member except requestSendLogFinished is static. That method is therefore the only part
/// that needs this component attached to a GameObject. Because it is public and takes one string,
/// Unity's SendMessage can invoke it by name.
/// </summary>
public class IOSLogSDK : MonoBehaviour
{
	/// <summary>
	/// "__Internal" binds these imports to symbols linked into the app binary itself, which is how
	/// iOS builds reach native plugin code. No EntryPoint is given, so each extern's C# name is the
	/// exact symbol looked up, and renaming any of them breaks the binding.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _LogSDK_InitLog(int logType);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SendLog(int logType);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathScore(int score);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathDistance(int distance);
	/// <summary>
	/// The native symbol reads SetDeadRoadName, while its wrapper below is SetDeathRoadName. It
	/// takes an int despite the word name, and the symbol must stay spelled as written.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeadRoadName(int deadRoadName);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathRevieveCount(int revieveCount);
	/// <summary>
	/// String imports marshal the managed text as a C string for the call. Nothing in this class
	/// builds, joins or checks the text's format.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathItemCosts(string itemCosts);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathDiamondNum(int diamondNum);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathResult(int result);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathGameStar(int gameStar);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathCoinCollection(int coinCollection);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathGameTime(int gameTime);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathItems(string items);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathPath(int path);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathHeroId(string heroId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetDeathParam2(string param2);

	/// <summary>
	/// The consume entry points follow the same one-field-per-call pattern as the death group
	/// above.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeItemId(int itemId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeDistance(int distance);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeMaxLevel(int maxLevel);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeCardNum(int cardNum);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeDiamondNum(int diamondNum);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumePath(int path);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeHeroId(string heroId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetConsumeParam2(string param2);

	/// <summary>
	/// Money crosses as a single-precision float. A price of 6.99 therefore arrives as the nearest
	/// float, about 6.9899998, not an exact decimal.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeMoney(float money);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeId(int chargeId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeLevel(int level);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeMaxLevel(int maxLevel);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargePath(int path);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeHeroId(string heroId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetChargeParam2(string param2);

	/// <summary>
	/// The click, output, snap and page groups below repeat the pattern, mixing int and string
	/// fields.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetClickPage(int page);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetClickId(int id);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetClickHeroId(string heroId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetClickParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetClickParam2(string param2);

	[DllImport("__Internal")]
	private static extern void _LogSDK_SetOutputItems(string items);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetOutputGameMode(int gameMode);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetOutputType(int type);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetOutputParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetOutputParam2(string param2);

	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapHeroId(string heroId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapItems(string items);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapType(int type);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapLevel(int level);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapPetId(string petId);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetSnapParam2(string param2);

	[DllImport("__Internal")]
	private static extern void _LogSDK_SetPageType(int type);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetPageFrom(string from);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetPageTo(string to);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetPageRemark(string remark);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetPageParam(string param);
	[DllImport("__Internal")]
	private static extern void _LogSDK_SetPageParam2(string param2);

	/// <summary>
	/// This single callback slot is static, so it is shared by every send and every instance of the
	/// component. It is written only by SendLog, and only on an iPhone player.
	/// </summary>
	private static OnServerCallback onSendLogCallback;
	/// <summary>
	/// Forwards the log type to native setup. Off iOS it is a no-op, so callers need no platform
	/// checks of their own.
	/// </summary>
	internal static void InitLog(int logType)
	{
		// Skipping the call elsewhere matters because the imported symbols exist only in the iOS
		// build. Calling them on another platform would fail at call time.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_InitLog(logType);
		}
	}

	/// <summary>
	/// The optional callback defaults to null, so a plain SendLog(type) never touches the stored
	/// callback.
	/// </summary>
	internal static void SendLog(int logType, OnServerCallback callback = null)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// A null callback leaves the earlier one in place. For example, SendLog(1, cb)
			// followed by SendLog(2) keeps cb stored, so any later result string also reaches cb.
			if (callback != null)
				onSendLogCallback = callback;

			// The callback is stored before the native send starts, so it is already in place
			// whenever a result arrives.
			_LogSDK_SendLog(logType);
		}
	}

	/// <summary>
	/// The death setters each forward one value with no range, sign or null check on the C# side.
	/// Zero and negative ints pass through unchanged.
	/// </summary>
	internal static void SetDeathScore(int score)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathScore(score);
		}
	}

	internal static void SetDeathDistance(int distance)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathDistance(distance);
		}
	}

	/// <summary>
	/// This wrapper name differs from its native entry point, _LogSDK_SetDeadRoadName. Callers use
	/// SetDeathRoadName.
	/// </summary>
	internal static void SetDeathRoadName(int deadRoadName)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeadRoadName(deadRoadName);
		}
	}

	internal static void SetDeathRevieveCount(int revieveCount)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathRevieveCount(revieveCount);
		}
	}

	/// <summary>
	/// A null string is handed to native code as a null pointer, because nothing here replaces it
	/// with an empty string.
	/// </summary>
	internal static void SetDeathItemCosts(string itemCosts)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathItemCosts(itemCosts);
		}
	}

	internal static void SetDeathDiamondNum(int diamondNum)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathDiamondNum(diamondNum);
		}
	}

	internal static void SetDeathResult(int result)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathResult(result);
		}
	}

	internal static void SetDeathGameStar(int gameStar)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathGameStar(gameStar);
		}
	}

	internal static void SetDeathCoinCollection(int coinCollection)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathCoinCollection(coinCollection);
		}
	}

	internal static void SetDeathGameTime(int gameTime)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathGameTime(gameTime);
		}
	}
	/// <summary>
	/// SetDeathItems carries its items as free text, the same way SetDeathItemCosts does.
	/// </summary>
	internal static void SetDeathItems(string items)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathItems(items);
		}
	}

	internal static void SetDeathPath(int path)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathPath(path);
		}
	}

	internal static void SetDeathHeroId(string heroId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathHeroId(heroId);
		}
	}

	internal static void SetDeathParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathParam(param);
		}
	}

	internal static void SetDeathParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetDeathParam2(param2);
		}
	}

	/// <summary>
	/// The consume setters mirror the death setters and share their no-op behaviour off iOS.
	/// </summary>
	internal static void SetConsumeItemId(int itemId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeItemId(itemId);
		}
	}

	internal static void SetConsumeDistance(int distance)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeDistance(distance);
		}
	}

	internal static void SetConsumeMaxLevel(int maxLevel)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeMaxLevel(maxLevel);
		}
	}

	internal static void SetConsumeCardNum(int cardNum)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeCardNum(cardNum);
		}
	}

	internal static void SetConsumeDiamondNum(int diamondNum)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeDiamondNum(diamondNum);
		}
	}

	internal static void SetConsumePath(int path)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumePath(path);
		}
	}

	internal static void SetConsumeHeroId(string heroId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeHeroId(heroId);
		}
	}

	internal static void SetConsumeParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeParam(param);
		}
	}

	internal static void SetConsumeParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetConsumeParam2(param2);
		}
	}

	/// <summary>
	/// The float is passed as is. Any rounding from float precision happened when the caller built
	/// the value.
	/// </summary>
	internal static void SetChargeMoney(float money)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeMoney(money);
		}
	}

	/// <summary>
	/// The charge setters below forward int and string fields the same way as the other groups.
	/// </summary>
	internal static void SetChargeId(int chargeId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeId(chargeId);
		}
	}

	internal static void SetChargeLevel(int level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeLevel(level);
		}
	}

	internal static void SetChargeMaxLevel(int maxLevel)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeMaxLevel(maxLevel);
		}
	}

	internal static void SetChargePath(int path)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargePath(path);
		}
	}

	internal static void SetChargeHeroId(string heroId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeHeroId(heroId);
		}
	}

	internal static void SetChargeParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeParam(param);
		}
	}

	internal static void SetChargeParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetChargeParam2(param2);
		}
	}

	/// <summary>
	/// The click setters take a page and id as ints and the hero id and params as strings.
	/// </summary>
	internal static void SetClickPage(int page)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetClickPage(page);
		}
	}

	internal static void SetClickId(int id)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetClickId(id);
		}
	}

	internal static void SetClickHeroId(string heroId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetClickHeroId(heroId);
		}
	}

	internal static void SetClickParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetClickParam(param);
		}
	}

	internal static void SetClickParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetClickParam2(param2);
		}
	}

	/// <summary>
	/// The output setters pass items as a string and the game mode and type as ints.
	/// </summary>
	internal static void SetOutputItems(string items)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetOutputItems(items);
		}
	}

	internal static void SetOutputGameMode(int gameMode)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetOutputGameMode(gameMode);
		}
	}

	internal static void SetOutputType(int type)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetOutputType(type);
		}
	}

	internal static void SetOutputParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetOutputParam(param);
		}
	}

	internal static void SetOutputParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetOutputParam2(param2);
		}
	}

	/// <summary>
	/// The snap setters pass the hero and pet ids as strings, and the type and level as ints.
	/// </summary>
	internal static void SetSnapHeroId(string heroId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapHeroId(heroId);
		}
	}

	internal static void SetSnapItems(string items)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapItems(items);
		}
	}

	internal static void SetSnapType(int type)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapType(type);
		}
	}

	internal static void SetSnapLevel(int level)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapLevel(level);
		}
	}

	internal static void SetSnapPetId(string petId)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapPetId(petId);
		}
	}

	internal static void SetSnapParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapParam(param);
		}
	}

	internal static void SetSnapParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetSnapParam2(param2);
		}
	}

	/// <summary>
	/// The page setters pass only the type as an int. The from, to, remark and param fields all go
	/// as strings.
	/// </summary>
	internal static void SetPageType(int type)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetPageType(type);
		}
	}

	internal static void SetPageFrom(string from)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetPageFrom(from);
		}
	}

	internal static void SetPageTo(string to)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetPageTo(to);
		}
	}

	internal static void SetPageRemark(string remark)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetPageRemark(remark);
		}
	}

	internal static void SetPageParam(string param)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetPageParam(param);
		}
	}

	internal static void SetPageParam2(string param2)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LogSDK_SetPageParam2(param2);
		}
	}


	/// <summary>
	/// The single string parameter matches what SendMessage can deliver. The text is whatever the
	/// caller passes, with no parsing here.
	/// </summary>
	public void requestSendLogFinished(string returnValue)
	{
		// The result is logged even when no callback is stored, so it is visible in the player log
		// in either case.
		Debug.Log("requestSendLogFinished returnValue----->" + returnValue);

		// The stored callback is not cleared after it runs. A later call without a new SendLog
		// callback reaches the same delegate again.
		if (onSendLogCallback != null)
			onSendLogCallback(returnValue);
	}





}
