/*
 * Bridges game code to native iOS functions through statically linked externs, with one thin
 * static wrapper per native call. Every wrapper guards its extern call with a check that
 * Application.platform is IPhonePlayer; elsewhere it does nothing or returns a fixed fallback, and
 * only ShowDomobVideo answers at once, in the editor. A request that expects an answer keeps the
 * caller's delegate in the static slot for its kind and then calls native code. The reply later
 * arrives as a string at a named public instance method, which logs it and forwards it to that
 * slot. Share requests use parameterless success and fail delegates instead, and the video path
 * switches audio through IOSSDKManager around playback.
 */
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Signature of every native result handler: the native layer hands back one string, and each
/// wrapper below passes it on unchanged.
/// </summary>
public delegate void OnServerCallback(string returnValue);
/// <summary>
/// Share results carry no payload; success and failure are told apart only by which handler the
/// native side invokes.
/// </summary>
public delegate void OnSendWeChatResult();

/// <summary>
/// Native code reports results by sending messages to public instance methods of this component by
/// method name. Renaming any of the request…/send… methods below cuts that route without a compile
/// error.
/// </summary>
public class IOSSDK : MonoBehaviour
{

    #region define DLL method

    /// <summary>
    /// "__Internal" binds to symbols statically linked into the iOS player, so every extern here
    /// must exist in the native code of the Xcode build or the link fails.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _PlatformInit();

    /// <summary>
    /// The answer comes back synchronously as the return value, unlike the void request externs,
    /// whose outcomes arrive later at the named instance methods of this component.
    /// </summary>
    [DllImport("__Internal")]
    static extern bool _GameCenterIsNetWork();

    /// <summary>
    /// Void request externs like this one only start the work; the outcome reaches the matching
    /// request…Finished method as a string, never as a return value here.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterGetPuzzlePiecesT();

    [DllImport("__Internal")]
    static extern void _GameCenterGetLogInitT();

    /// <summary>
    /// The score crosses the boundary as text here, while _GameCenter_SetPlayerScore takes an int,
    /// so callers must format the value themselves before calling AddRechargeLogT.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterAddRechargeLogT(string score);

    [DllImport("__Internal")]
    static extern void _GameCenterAddRankDataT(string score);

    [DllImport("__Internal")]
    static extern void _GameCenterGetAddRankT(string type);

    [DllImport("__Internal")]
    static extern void _GameCenterGetRateT(string score);

    [DllImport("__Internal")]
    static extern void _GameCenterGetPacksListT();

    /// <summary>
    /// The reply to this call is routed to requestGetPacksFinished, not to the pack-list handler,
    /// even though both concern packs.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterGetPacks(string cdkey);

    [DllImport("__Internal")]
    static extern void _GameCenterGetCDKeyT(string cdkey);

    [DllImport("__Internal")]
    static extern void _GameCenterGetActionDataT();

    [DllImport("__Internal")]
    static extern void _GameCenterMyGoods(string data);

    /// <summary>
    /// OldRank stores no delegate for this call, so nothing on the C# side waits for a reply to it.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterOldRank(string list, string score);

    [DllImport("__Internal")]
    static extern void _GameCenterShowKefu();

    [DllImport("__Internal")]
    static extern void _GameCenterShowDaijingjuan(string list);

    /// <summary>
    /// The marshaller copies the returned native string into a managed string and takes ownership
    /// of the native pointer, so the native side has to hand back memory the runtime may free.
    /// </summary>
    [DllImport("__Internal")]
    static extern string _GameCenterGetChannelID();

    /// <summary>
    /// All four parameters are strings, so a call site that swaps gid, data, payLimit or type still
    /// compiles; isSendShiWuT passes them in this same order.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterIsSendShiWuT(string gid, string data ,string payLimit, string type);

    [DllImport("__Internal")]
    static extern void _GameCenterShowCDKeyView();

    [DllImport("__Internal")]
    static extern void _GameCenterShowBigAd();

    /// <summary>
    /// The flag is passed through unchanged from ShowBannerAd; the C# side keeps no record of
    /// whether the banner is currently showing.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterShowBannerAd(bool open);

    [DllImport("__Internal")]
    static extern void _GameCenterSubmitScoreToGameCenter(string score);

    [DllImport("__Internal")]
    static extern void _GameCenterShowIOSGameCenterLeaderboard();

    [DllImport("__Internal")]
    static extern void _GameCenterGetPkUserCount();

    [DllImport("__Internal")]
    static extern void _GameCenterAddPkScore(string data);

    [DllImport("__Internal")]
    static extern void _GameCenterPkBaomin(string type);

    [DllImport("__Internal")]
    static extern void _GameCenterGetScoreList(string type);

    [DllImport("__Internal")]
    static extern void _GameCenterAddScoreByMc(string data);

    [DllImport("__Internal")]
    static extern void _GameCenterGetUserMsg();

    [DllImport("__Internal")]
    static extern void _GameCenterUpdateNickname(string nickname);

    [DllImport("__Internal")]
    static extern void _GameCenterShowGameCenterAuthenticateView();

    [DllImport("__Internal")]
    static extern void _GameCenterGetIOSGameCenterFriends();

    /// <summary>
    /// The percent value goes through as a double without any clamping or rounding on the C# side.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterSubmitAchievementToGameCenter(string identify, double percent);

    /// <summary>
    /// Synchronous like _GameCenterIsNetWork; IsGameCenterAuth returns false off device without
    /// calling it.
    /// </summary>
    [DllImport("__Internal")]
    static extern bool _GameCenterIsGameCenterAuth();

    [DllImport("__Internal")]
    static extern void _GameCenterShowThirdBannerView();

    [DllImport("__Internal")]
    static extern void _GameCenterCloseThirdBanner();

    /// <summary>
    /// The position is passed unchanged, and the end of the video is reported to
    /// showDomobVideoCallback rather than returned.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterShowDomobVideo(int position);

    /// <summary>
    /// Same string-return ownership rule as _GameCenterGetChannelID applies to the help and about
    /// texts.
    /// </summary>
    [DllImport("__Internal")]
    static extern string _GameCenterGetHelp();

    [DllImport("__Internal")]
    static extern string _GameCenterGetAbout();

    /// <summary>
    /// The externs with the _GameCenter_ prefix have no result method here, so from the C# side
    /// they are fire-and-forget.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenter_InitActivityData();

    [DllImport("__Internal")]
    static extern void _GameCenter_SetPlayerScore(int score);

    /// <summary>
    /// The drop count travels as a string, while the neighbouring player setters take ints.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenter_SetPlayerDropCount(string dropCount);

    [DllImport("__Internal")]
    static extern void _GameCenter_SetPlayerDayCharge(int dayCharge);

    [DllImport("__Internal")]
    static extern void _GameCenter_SetPlayerLevel(int level);

    [DllImport("__Internal")]
    static extern void _GameCenter_SetPlayerTotalPrice(int totalPrice);

    [DllImport("__Internal")]
    static extern void _GameCenter_SetPlayerData(string data);

    [DllImport("__Internal")]
    static extern void _GameCenter_GetActivityPage();

    /// <summary>
    /// Unlike _GameCenter_GetActivityPage, this variant returns a bool synchronously, and
    /// GetActivityPageT surfaces it directly.
    /// </summary>
    [DllImport("__Internal")]
    static extern bool _GameCenter_GetActivityPageT();

    [DllImport("__Internal")]
    static extern void _GameCenter_GetAdPage();

    [DllImport("__Internal")]
    static extern void _GameCenterShowCommentView(string commentCount);

    [DllImport("__Internal")]
    static extern void _GameCenter_GetMailPage();

    /// <summary>
    /// Returns a count synchronously; GetNeverReadMailNum uses 0 as its off-device value.
    /// </summary>
    [DllImport("__Internal")]
    static extern int _GameCenter_GetNeverReadMailNum();

    [DllImport("__Internal")]
    static extern void _GameCenterGameArchive(string gameData);

    /// <summary>
    /// One extern carries many operations, chosen by mothodKey; every reply arrives at
    /// requestCommonMethodFinished whatever the key was.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterCommonMethod(string mothodKey, string mothodValue);

    /// <summary>
    /// The choice the player makes comes back later through IOSAlertViewButtonClick, not as a
    /// return value.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterShowIOSAlertView(string title, string content, string leftLabel, string rightLabel);

    [DllImport("__Internal")]
    static extern void _GameCenterShowJoinGroupView();

    /// <summary>
    /// The type is an ad position code that the native side checks; CanShowAd supplies false off
    /// device.
    /// </summary>
    [DllImport("__Internal")]
    static extern bool _GameCenterCanShowAd(int type);

    [DllImport("__Internal")]
    static extern void _GameCenterShowThirdAdView(int site);

    [DllImport("__Internal")]
    static extern void _GameCenterShow1006View();

    /// <summary>
    /// The URL is passed as given; nothing on the C# side checks or encodes it.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterOpenWebPageFullScreen(string url);


    #region 分享

    /// <summary>
    /// Neither share extern returns anything; outcomes come back through sendWeChatFriendSuccess or
    /// sendWeChatFriendFail with no payload.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterShareToWechat(bool isShareFriend, string title, string desc, string iconUrl, string shareUrl);

    /// <summary>
    /// Same parameter order as the link share, except that the last argument carries image data,
    /// which must therefore travel as a string.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterShareToWechatImage(bool isShareFriend, string title, string desc, string iconUrl, string imageData);

    #endregion

    /// <summary>
    /// This third share entry point reports through the same success and fail methods as the two
    /// above.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterShareWeChat(string score);

    /// <summary>
    /// The message and the int are forwarded unchanged by UnityPushNotification.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterUnityPushNotification(string message, int second);

    #endregion

    /// <summary>
    /// The same stored callback receives both requestLoginFinished and requestLoginFailed, so it
    /// must tell success from failure by the returned string alone.
    /// </summary>
    public static void InitGameCenter(OnServerCallback callback = null)
    {
        // Off device the whole body is skipped, including storing the callback, so an editor
        // caller's callback is not kept or run.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Each request has a single static callback slot. A non-null callback replaces the
            // previous one; a null callback leaves the old one in place, so a later result still
            // reaches whichever callback was stored last.
            if (callback != null)
            {
                onInitGameCenterCallback = callback;
            }
            // The outcome of initialisation arrives at requestLoginFinished or requestLoginFailed.
            _PlatformInit();
        }
    }

    /// <summary>
    /// Off device this reports no network, so editor runs take whatever offline path callers have.
    /// </summary>
    public static bool IsNetWork()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterIsNetWork();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Follows the same store-then-call pattern as InitGameCenter; the reply lands in
    /// requestPuzzlePiecesFinished.
    /// </summary>
    public static void GetPuzzlePiecesT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetPuzzlePieceCallback = callback;
            }
            _GameCenterGetPuzzlePiecesT();
        }
    }

    /// <summary>
    /// The reply lands in requestLogInitFinished through onGetLogInitCallback.
    /// </summary>
    public static void GetLogInitT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetLogInitCallback = callback;
            }
            _GameCenterGetLogInitT();
        }
    }

    /// <summary>
    /// The callback comes first here, unlike most wrappers, which take it last; the reply goes to
    /// requestRechargeLogFinished.
    /// </summary>
    public static void AddRechargeLogT(OnServerCallback callback, string score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onAddRechargeLogCallback = callback;
            }
            // The extern runs even when callback is null, so the recharge log is still sent and
            // its reply goes to whatever delegate was stored before.
            _GameCenterAddRechargeLogT(score);
        }
    }

    /// <summary>
    /// Callback slots are static and shared by all requests of the same kind. Overlapping requests
    /// of one kind deliver both results to the last stored callback.
    /// </summary>
    static OnServerCallback onInitGameCenterCallback;
    /// <summary>
    /// Filled by GetPuzzlePiecesT and read by requestPuzzlePiecesFinished.
    /// </summary>
    static OnServerCallback onGetPuzzlePieceCallback;
    /// <summary>
    /// Filled by GetLogInitT and read by requestLogInitFinished.
    /// </summary>
    static OnServerCallback onGetLogInitCallback;
    /// <summary>
    /// Filled by AddRechargeLogT and read by requestRechargeLogFinished.
    /// </summary>
    static OnServerCallback onAddRechargeLogCallback;


    /// <summary>
    /// The reply to this call lands in requestAddRankFinished through onAddRankCallback.
    /// </summary>
    public static void AddRankDataT(string Score, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onAddRankCallback = callback;
            }
            _GameCenterAddRankDataT(Score);
        }
    }


    /// <summary>
    /// This one stores into onRankDataCallback, which requestGetRankFinished reads; the field name
    /// and the method name do not match, so look here when tracing it.
    /// </summary>
    public static void GetAddRankT(string type, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onRankDataCallback = callback;
            }
            _GameCenterGetAddRankT(type);
        }
    }


    /// <summary>
    /// The reply arrives at requestGetRateFinished through onGetRateCallback.
    /// </summary>
    public static void GetRateT(string score, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetRateCallback = callback;
            }
            _GameCenterGetRateT(score);
        }
    }



    /// <summary>
    /// The callback has no default here, but null is still accepted and keeps the earlier pack-list
    /// delegate; the reply lands in requestGetPacksListFinished.
    /// </summary>
    public static void GetPacksListT(OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetPackListCallback = callback;
            }
            _GameCenterGetPacksListT();
        }
    }


    /// <summary>
    /// The reply lands in requestGetPacksFinished through onGetPacksCallback.
    /// </summary>
    public static void GetPacks(string cdkey, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetPacksCallback = callback;
            }
            _GameCenterGetPacks(cdkey);
        }
    }

    /// <summary>
    /// This slot is separate from the one ShowCDKeyView fills; the reply to this call arrives at
    /// requestGetCDKeyFinished.
    /// </summary>
    public static void GetCDKey(string cdkey, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetCDKeyCallback = callback;
            }
            _GameCenterGetCDKeyT(cdkey);
        }
    }


    /// <summary>
    /// The reply arrives at requestGetActionDataFinished through onGetActionDataCallback.
    /// </summary>
    public static void GetActionDataT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetActionDataCallback = callback;
            }
            _GameCenterGetActionDataT();
        }
    }

    /// <summary>
    /// Each field in this group pairs one request wrapper above with one request…Finished method
    /// further down.
    /// </summary>
    static OnServerCallback onAddRankCallback;
    static OnServerCallback onRankDataCallback;
    static OnServerCallback onGetRateCallback;
    static OnServerCallback onGetPackListCallback;
    static OnServerCallback onGetPacksCallback;
    static OnServerCallback onGetCDKeyCallback;
    static OnServerCallback onGetActionDataCallback;



    /// <summary>
    /// The reply lands in requestMyGoodsDataFinished; note the extra "Data" in that method's name.
    /// </summary>
    public static void MyGoods(string data, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onMyGoodsCallback = callback;
            }
            _GameCenterMyGoods(data);
        }
    }

    static OnServerCallback onMyGoodsCallback;

    /// <summary>
    /// Fire-and-forget: it takes no callback and touches no stored slot.
    /// </summary>
    public static void OldRank(string list, string score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterOldRank(list, score);
        }
    }

    /// <summary>
    /// A view request with no argument and no result path on the C# side.
    /// </summary>
    public static void ShowKefu()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowKefu();
        }
    }

    /// <summary>
    /// The list string is forwarded unchanged; no parsing happens here.
    /// </summary>
    public static void ShowDaijingjuan(string list)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowDaijingjuan(list);
        }
    }

    /// <summary>
    /// The fixed value stands in off device, so editor and non-iOS builds always report this
    /// channel.
    /// </summary>
    public static string GetChannelID()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterGetChannelID();
        }
        else
        {
            return "8000000";
        }
    }



    /// <summary>
    /// The name starts in lower case and the callback comes last without a default; the reply
    /// arrives at requestIsSendShiWuFinished.
    /// </summary>
    public static void isSendShiWuT(string gid, string data, string payLimit, string type,OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onIsSendShiWuCallback = callback;
            }
            _GameCenterIsSendShiWuT(gid, data,payLimit, type);
        }
    }

    /// <summary>
    /// Called by name from native code when the IsSendShiWu request completes.
    /// </summary>
    public void requestIsSendShiWuFinished(string returnValue)
    {
        // Each result method logs the raw reply before forwarding it, which is the only trace left
        // when no delegate is stored.
        Debug.Log("requestIsSendShiWuFinished returnValue----->" + returnValue);
        if (onIsSendShiWuCallback != null)
        {
            onIsSendShiWuCallback(returnValue);
        }
    }

    /// <summary>
    /// Filled by isSendShiWuT and read by requestIsSendShiWuFinished.
    /// </summary>
    static OnServerCallback onIsSendShiWuCallback;



    /// <summary>
    /// The callback is stored on every platform; the extern is reached only on iOS.
    /// </summary>
    public static void ShowCDKeyView(OnServerCallback callback)
    {
        if (callback != null)
        {
            onShowCDKeyViewCallback = callback;
        }
        // This braceless if guards only the extern call; storing the callback above runs on every
        // platform.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _GameCenterShowCDKeyView();
    }

    /// <summary>
    /// Assigned by ShowCDKeyView, but no result method here invokes it.
    /// </summary>
    static OnServerCallback onShowCDKeyViewCallback;

    /// <summary>
    /// A full-screen ad request with no callback; any outcome is not reported to C#.
    /// </summary>
    public static void ShowBigAd()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowBigAd();
        }
    }

    /// <summary>
    /// Passes open straight through, so the same method both shows and hides the banner.
    /// </summary>
    public static void ShowBannerAd(bool open)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowBannerAd(open);
        }
    }


    /// <summary>
    /// The score goes as a string to match the extern; no formatting happens here.
    /// </summary>
    public static void SubmitScoreToGameCenter(string score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterSubmitScoreToGameCenter(score);
        }
    }

    /// <summary>
    /// Opens the native leaderboard UI; nothing is returned or reported back.
    /// </summary>
    public static void ShowIOSGameCenterLeaderboard()
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowIOSGameCenterLeaderboard();
        }
    }

    /// <summary>
    /// The reply arrives at requestGetPkUserCountFinished through onGetPkUserCountCallback.
    /// </summary>
    public static void GetpkUserCount(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetPkUserCountCallback = callback;
            }
            _GameCenterGetPkUserCount();
        }
    }

    /// <summary>
    /// The reply arrives at requestAddPkScoreFinished through onAddPkScoreCallback.
    /// </summary>
    public static void AddPkScore(string data, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onAddPkScoreCallback = callback;
            }
            _GameCenterAddPkScore(data);
        }
    }

    /// <summary>
    /// The reply arrives at requestBaominFinished through onPkBaominCallback.
    /// </summary>
    public static void PkBaomin(string type, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onPkBaominCallback = callback;
            }
            
            _GameCenterPkBaomin(type);
        }
    }

    /// <summary>
    /// The reply arrives at requestGetScoreListFinished; type is forwarded unchanged.
    /// </summary>
    public static void GetScoreList(string type, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetScoreListCallback = callback;
            }
            _GameCenterGetScoreList(type);
        }
    }


    /// <summary>
    /// The reply arrives at requestAddScoreByMcFinished through onAddScoreByMcCallback.
    /// </summary>
    public static void AddScoreByMc(string data, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onAddScoreByMcCallback = callback;
            }
            _GameCenterAddScoreByMc(data);
        }
    }

    /// <summary>
    /// The reply arrives at requestGetUserMsgFinished; null keeps the earlier delegate even though
    /// the parameter has no default.
    /// </summary>
    public static void GetUserMsg(OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetUserMsgCallback = callback;
            }
            _GameCenterGetUserMsg();
        }
    }

    /// <summary>
    /// The nickname is sent as given, and the reply arrives at requestUpdateNicknameFinished.
    /// </summary>
    public static void UpdateNickname(string nickname, OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onUpdateNicknameCallback = callback;
            }
            _GameCenterUpdateNickname(nickname);
        }
    }

    /// <summary>
    /// The outcome of authentication is not delivered here; IsGameCenterAuth is the synchronous way
    /// to read the state afterwards.
    /// </summary>
    public static void ShowGameCenterAuthenticateView()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowGameCenterAuthenticateView();
        }
    }


    /// <summary>
    /// The friend list comes back as a string at requestGetGameCenterFriendsFinished.
    /// </summary>
    public static void GetIOSGameCenterFriends(OnServerCallback callback)
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
            {
                onGetGameCenterFriendsCallback = callback;
            }
            _GameCenterGetIOSGameCenterFriends();
        }
    }


    /// <summary>
    /// Forwards the identifier and percent unchanged; no callback is stored.
    /// </summary>
    public static void SubmitAchievementToGameCenter(string identify, double percent)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterSubmitAchievementToGameCenter(identify, percent);
        }
    }

    /// <summary>
    /// Off device this reports false, so callers treat the player as not authenticated in the
    /// editor.
    /// </summary>
    public static bool IsGameCenterAuth()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterIsGameCenterAuth();
        }

        else
        {
            return false;
        }
    }

    /// <summary>
    /// This pairs with CloseThirdBanner; neither keeps any state on the C# side.
    /// </summary>
    public static void ShowThirdBannerView()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowThirdBannerView();
        }
    }

    /// <summary>
    /// Sent even if no banner is showing; any handling of that case is left to native code.
    /// </summary>
    public static void CloseThirdBanner()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterCloseThirdBanner();
        }
    }

    /// <summary>
    /// In the editor the callback fires at once with "1", so callers can exercise the post-video
    /// path without native code.
    /// </summary>
    public static void ShowDomobVideo(int position, OnServerCallback callback)
    {
        // isEditor is tested first, so the editor answers at once even when it is set to build for
        // iOS; a player on another platform matches neither branch and its callback does not run.
        if (Application.isEditor)
        {
            if (callback != null)
            {
                // For example, a reward button calling ShowDomobVideo(2, cb) in the editor makes
                // cb receive "1" at once, before ShowDomobVideo returns.
                callback("1");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Audio state is switched before the video starts and switched back in
            // showDomobVideoCallback. If the native side never replies, the audio state stays
            // switched.
            IOSSDKManager.instance.SetAudioState(true);
            // Assigned even when null, unlike the other requests, so passing null here clears any
            // earlier video callback.
            onShowDomobVideoCallback = callback;
            // The reply arrives later at showDomobVideoCallback, which undoes the audio switch
            // made above.
            _GameCenterShowDomobVideo(position);
        }
    }

    /// <summary>
    /// Called by name from native code when the video ends. It restores the audio state before
    /// running the game callback.
    /// </summary>
    public void showDomobVideoCallback(string returnValue)
    {
        // The audio state is restored before the game callback runs, so the callback already sees
        // the restored state.
        IOSSDKManager.instance.SetAudioState(false);
        if (onShowDomobVideoCallback != null)
        {
            onShowDomobVideoCallback(returnValue);
        }
    }

    /// <summary>
    /// Empty string off device; callers get no help text rather than null.
    /// </summary>
    public static string GetHelp()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterGetHelp();
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Same pattern as GetHelp: empty text off device instead of null.
    /// </summary>
    public static string GetAbout()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterGetAbout();
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Fire-and-forget setup of activity data on the native side.
    /// </summary>
    public static void InitActivityData()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_InitActivityData();
        }
    }

    /// <summary>
    /// Each SetPlayer… setter forwards one value with no caching here; off device the value is
    /// dropped, not queued for later.
    /// </summary>
    public static void SetPlayerScore(int score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_SetPlayerScore(score);
        }
    }

    /// <summary>
    /// Takes a string, unlike the other player setters, matching its extern.
    /// </summary>
    public static void SetPlayerDropCount(string dropCount)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_SetPlayerDropCount(dropCount);
        }
    }

    /// <summary>
    /// Forwards the int unchanged.
    /// </summary>
    public static void SetPlayerDayCharge(int dayCharge)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_SetPlayerDayCharge(dayCharge);
        }
    }

    /// <summary>
    /// Forwards the int unchanged.
    /// </summary>
    public static void SetPlayerLevel(int level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_SetPlayerLevel(level);
        }
    }

    /// <summary>
    /// Forwards the int unchanged.
    /// </summary>
    public static void SetPlayerTotalPrice(int totalPrice)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_SetPlayerTotalPrice(totalPrice);
        }
    }

    /// <summary>
    /// The data string goes through as given, with no parsing or validation here.
    /// </summary>
    public static void SetPlayerData(string data)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_SetPlayerData(data);
        }
    }

    /// <summary>
    /// Opens the activity page and returns nothing; GetActivityPageT is the variant with a bool
    /// answer.
    /// </summary>
    public static void GetActivityPage()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_GetActivityPage();
        }
    }

    /// <summary>
    /// Off device this reports false, so callers never see the activity page as available.
    /// </summary>
    public static bool GetActivityPageT()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenter_GetActivityPageT();
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Opens the ad page; no callback and no result.
    /// </summary>
    public static void GetAdPage()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_GetAdPage();
        }
    }

    /// <summary>
    /// The count travels as a string and is forwarded unchanged.
    /// </summary>
    public static void ShowCommentView(string commentCount)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowCommentView(commentCount);
        }

    }

    /// <summary>
    /// Opens the mail page; GetNeverReadMailNum gives the unread count synchronously.
    /// </summary>
    public static void GetMailPage()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenter_GetMailPage();
        }
    }

    /// <summary>
    /// Zero off device, so no unread-mail indicator appears outside iOS.
    /// </summary>
    public static int GetNeverReadMailNum()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenter_GetNeverReadMailNum();
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Like the fields above, each of these is filled by one wrapper and read by one result method.
    /// </summary>
    static OnServerCallback onUpdateNicknameCallback;
    static OnServerCallback onGetUserMsgCallback;
    static OnServerCallback onAddScoreByMcCallback;
    static OnServerCallback onGetScoreListCallback;
    static OnServerCallback onPkBaominCallback;
    static OnServerCallback onAddPkScoreCallback;
    static OnServerCallback onGetPkUserCountCallback;
    static OnServerCallback onGetGameCenterFriendsCallback;
    static OnServerCallback onShowDomobVideoCallback;
    /// <summary>
    /// Filled by GameArchive and read by requestGameArchiveFinished.
    /// </summary>
    static OnServerCallback onGameArchiveCallback;
    /// <summary>
    /// Filled by CommonMethod and read by requestCommonMethodFinished, whatever mothodKey was sent.
    /// </summary>
    static OnServerCallback onCommonMethodCallback;
    /// <summary>
    /// Filled by ShowIOSAlertView and read by IOSAlertViewButtonClick.
    /// </summary>
    static OnServerCallback onAlertViewCallback;
    /// <summary>
    /// Set in Awake; it stays null until this component exists in a scene.
    /// </summary>
    public static IOSSDK instance;

    /// <summary>
    /// The game data string is forwarded whole; the reply arrives at requestGameArchiveFinished.
    /// </summary>
    public static void GameArchive(string gameData, OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // A null callback keeps the previously stored archive callback.
            if (callback != null)
                onGameArchiveCallback = callback;

            // Called even when callback is null, so the archive still goes out.
            _GameCenterGameArchive(gameData);
        }
    }

    /// <summary>
    /// Forwards the raw reply to the archive callback after logging it.
    /// </summary>
    public void requestGameArchiveFinished(string returnValue)
    {
        Debug.Log("requestGameArchiveFinished returnValue----->" + returnValue);
        if (onGameArchiveCallback != null)
        {
            onGameArchiveCallback(returnValue);
        }
    }

    /// <summary>
    /// One generic channel keyed by mothodKey. All keys share onCommonMethodCallback, so concurrent
    /// calls with different keys overwrite each other's callback.
    /// </summary>
    internal static void CommonMethod(string mothodKey, string mothodValue, OnServerCallback callback = null)
    {
        // Off device the callback is not stored, unlike ShowIOSAlertView.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (callback != null)
                onCommonMethodCallback = callback;

            // Both strings go through unchanged, and the reply comes back at
            // requestCommonMethodFinished.
            _GameCenterCommonMethod(mothodKey, mothodValue);
        }
    }


    /// <summary>
    /// A caller that shares the slot cannot tell from here which key this reply answers; it has to
    /// read that from returnValue.
    /// </summary>
    public void requestCommonMethodFinished(string returnValue)
    {
        Debug.Log("requestCommonMethodFinished returnValue----->" + returnValue);
        if (onCommonMethodCallback != null)
        {
            onCommonMethodCallback(returnValue);
        }
    }

    /// <summary>
    /// The callback is stored before the platform check, so off device it is replaced even though
    /// no alert appears and no click result arrives.
    /// </summary>
    public static void ShowIOSAlertView(string title, string content, string leftLabel, string rightLabel, OnServerCallback callback)
    {
        if (callback != null)
            onAlertViewCallback = callback;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only this call is platform-guarded; the callback was already stored above.
            _GameCenterShowIOSAlertView(title, content,leftLabel,rightLabel);
        }
    }

    /// <summary>
    /// Called by name from native code with the button choice; the meaning of the string is defined
    /// on the native side.
    /// </summary>
    public void IOSAlertViewButtonClick(string returnValue)
    {
        // Unlike the request… methods, this handler does not log the reply before forwarding it.
        if (onAlertViewCallback != null)
        {
            onAlertViewCallback(returnValue);
        }
    }

    /// <summary>
    /// Internal, like CommonMethod and CanShowAd, so it is reachable only from the same assembly.
    /// </summary>
    internal static void ShowJoinGroupView()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowJoinGroupView();
        }
    }
    #region ios广告

    /// <summary>
    /// ios广告
    /// </summary>
    /// <param name="type">广告位置</param>
    internal static bool CanShowAd(int type)
    {
        // False off device, so ads are never shown outside iOS.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterCanShowAd(type);
        }
        else
        {
            return false;
        }

    }

    #endregion
    /// <summary>
    /// The last component of this type to wake becomes the instance.
    /// </summary>
    void Awake()
    {
        // The static wrappers in this class never read instance; they call native code directly.
        instance = this;
    }
    /// <summary>
    /// Empty; instance is set in Awake, so it is already set before any Start in the same scene
    /// load runs.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Empty; nothing here polls native state each frame, because results arrive as messages.
    /// </summary>
    void Update()
    #region class method

    {
    }

    /// <summary>
    /// Login success and failure both go to onInitGameCenterCallback.
    /// </summary>
    public void requestLoginFinished(string returnValue)
    {
        // The raw reply is logged, then forwarded to the single login delegate.
        Debug.Log("requestLoginFinished returnValue----->" + returnValue);
        if (onInitGameCenterCallback != null)
        {
            onInitGameCenterCallback(returnValue);
        }
    }

    /// <summary>
    /// Shares onInitGameCenterCallback with requestLoginFinished, and only the log text differs.
    /// </summary>
    public void requestLoginFailed(string returnValue)
    {
        Debug.Log("requestLoginFailed returnValue----->" + returnValue);
        if (onInitGameCenterCallback != null)
        {
            onInitGameCenterCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetPuzzlePiecesT.
    /// </summary>
    public void requestPuzzlePiecesFinished(string returnValue)
    {
        Debug.Log("requestPuzzlePiecesFinished returnValue----->" + returnValue);
        if (onGetPuzzlePieceCallback != null)
        {
            onGetPuzzlePieceCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetLogInitT.
    /// </summary>
    public void requestLogInitFinished(string returnValue)
    {
        Debug.Log("requestLogInitFinished returnValue----->" + returnValue);
        if (onGetLogInitCallback != null)
        {
            onGetLogInitCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers AddRechargeLogT.
    /// </summary>
    public void requestRechargeLogFinished(string returnValue)
    {
        Debug.Log("requestRechargeLogFinished returnValue----->" + returnValue);
        if (onAddRechargeLogCallback != null)
        {
            onAddRechargeLogCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers AddRankDataT through onAddRankCallback.
    /// </summary>
    public void requestAddRankFinished(string returnValue)
    {
        Debug.Log("requestGetRankFinished returnValue----->" + returnValue);
        if (onAddRankCallback != null)
        {
            onAddRankCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetAddRankT through onRankDataCallback.
    /// </summary>
    public void requestGetRankFinished(string returnValue)
    {
        Debug.Log("requestGetRankFinished returnValue----->" + returnValue);
        if (onRankDataCallback != null)
        {
            onRankDataCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetRateT.
    /// </summary>
    public void requestGetRateFinished(string returnValue)
    {
        Debug.Log("requestGetRateFinished returnValue----->" + returnValue);
        if (onGetRateCallback != null)
        {
            onGetRateCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetPacksListT.
    /// </summary>
    public void requestGetPacksListFinished(string returnValue)
    {
        Debug.Log("requestGetPacksListFinished returnValue----->" + returnValue);
        if (onGetPackListCallback != null)
        {
            onGetPackListCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetPacks through onGetPacksCallback.
    /// </summary>
    public void requestGetPacksFinished(string returnValue)
    {
        Debug.Log("requestGetPacksListFinished returnValue----->" + returnValue);
        if (onGetPacksCallback != null)
        {
            onGetPacksCallback(returnValue);
        }
    }
    /// <summary>
    /// Answers GetCDKey, not ShowCDKeyView.
    /// </summary>
    public void requestGetCDKeyFinished(string returnValue)
    {
        Debug.Log("requestGetCDKeyFinished returnValue----->" + returnValue);
        if (onGetCDKeyCallback != null)
        {
            onGetCDKeyCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetActionDataT.
    /// </summary>
    public void requestGetActionDataFinished(string returnValue)
    {
        Debug.Log("requestGetActionDataFinished returnValue----->" + returnValue);
        if (onGetActionDataCallback != null)
        {
            onGetActionDataCallback(returnValue);
        }
    }


    /// <summary>
    /// Answers MyGoods.
    /// </summary>
    public void requestMyGoodsDataFinished(string returnValue)
    {
        Debug.Log("requestMyGoodsDataFinished returnValue----->" + returnValue);
        if (onMyGoodsCallback != null)
        {
            onMyGoodsCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetpkUserCount.
    /// </summary>
    public void requestGetPkUserCountFinished(string returnValue)
    {
        Debug.Log("requestGetPkUserCountFinished returnValue----->" + returnValue);
        if (onGetPkUserCountCallback != null)
        {
            onGetPkUserCountCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers AddPkScore.
    /// </summary>
    public void requestAddPkScoreFinished(string returnValue)
    {
        Debug.Log("requestAddPkScoreFinished returnValue----->" + returnValue);
        if (onAddPkScoreCallback != null)
        {
            onAddPkScoreCallback(returnValue);
        }
    }


    /// <summary>
    /// Answers PkBaomin through onPkBaominCallback.
    /// </summary>
    public void requestBaominFinished(string returnValue)
    {
        Debug.Log("requestBaominFinished returnValue----->" + returnValue);
        if (onPkBaominCallback != null)
        {
            onPkBaominCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetScoreList.
    /// </summary>
    public void requestGetScoreListFinished(string returnValue)
    {
        Debug.Log("requestGetScoreListFinished returnValue----->" + returnValue);
        if (onGetScoreListCallback != null)
        {
            onGetScoreListCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers AddScoreByMc.
    /// </summary>
    public void requestAddScoreByMcFinished(string returnValue)
    {
        Debug.Log("requestAddScoreByMcFinished returnValue----->" + returnValue);
        if (onAddScoreByMcCallback != null)
        {
            onAddScoreByMcCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers GetUserMsg.
    /// </summary>
    public void requestGetUserMsgFinished(string returnValue)
    {
        Debug.Log("requestGetUserMsgFinished returnValue----->" + returnValue);
        if (onGetUserMsgCallback != null)
        {
            onGetUserMsgCallback(returnValue);
        }
    }

    /// <summary>
    /// Answers UpdateNickname.
    /// </summary>
    public void requestUpdateNicknameFinished(string returnValue)
    {
        Debug.Log("requestUpdateNicknameFinished returnValue----->" + returnValue);
        if (onUpdateNicknameCallback != null)
        {
            onUpdateNicknameCallback(returnValue);
        }
    }


    /// <summary>
    /// Answers GetIOSGameCenterFriends.
    /// </summary>
    public void requestGetGameCenterFriendsFinished(string returnValue)
    {
        Debug.Log("requestGetGameCenterFriendsFinished returnValue----->" + returnValue);
        if (onGetGameCenterFriendsCallback != null)
        {
            onGetGameCenterFriendsCallback(returnValue);
        }
    }

    /// <summary>
    /// The site number is forwarded unchanged; no callback is stored.
    /// </summary>
    public static void ShowThirdAdView(int site)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowThirdAdView(site);
        }
    }

    /// <summary>
    /// No argument and no callback; only the platform check is added.
    /// </summary>
    public static void Show1006View()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShow1006View();
        }
    }

    /// <summary>
    /// The URL is passed as given and nothing comes back.
    /// </summary>
    public static void OpenWebPageFullScreen(string url)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterOpenWebPageFullScreen(url);
        }
    }

    /// <summary>
    /// The success and fail slots are shared by ShareToWechat, ShareToWechatImage and ShareWeChat.
    /// The most recent non-null handlers receive the result of whichever share finishes.
    /// </summary>
    internal static void ShareToWechat(bool isShareFriend, string title, string desc, string iconUrl, string shareUrl, OnSendWeChatResult successBack, OnSendWeChatResult failBack)
    {
        // A null handler leaves the previous one in place, so a share with only successBack still
        // reports failure to an older fail handler.
        if (successBack != null)
            onSendWeChatSuccess = successBack;
        if (failBack != null)
            onSendWeChatFail = failBack;

        // Handlers are stored before the platform check, unlike ShareWeChat.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _GameCenterShareToWechat(isShareFriend, title, desc, iconUrl, shareUrl);
    }

    /// <summary>
    /// Same handler storage as ShareToWechat, also done on every platform.
    /// </summary>
    internal static void ShareToWechatImage(bool isShareFriend, string title, string desc, string iconUrl, string imageData, OnSendWeChatResult successBack, OnSendWeChatResult failBack)
    {
        if (successBack != null)
            onSendWeChatSuccess = successBack;
        if (failBack != null)
            onSendWeChatFail = failBack;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _GameCenterShareToWechatImage(isShareFriend, title, desc, iconUrl, imageData);
    }

    /// <summary>
    /// Here the handlers are stored only on device, so off device the earlier handlers stay as they
    /// were.
    /// </summary>
    public static void ShareWeChat(string score, OnSendWeChatResult successBack, OnSendWeChatResult failBack)
    {
        // This log line runs on every platform, before the platform check.
        Debug.Log("ShareWeChat__IOSSDK");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (successBack != null)
                onSendWeChatSuccess = successBack;
            if (failBack != null)
                onSendWeChatFail = failBack;

            _GameCenterShareWeChat(score);
        }
    }

    /// <summary>
    /// Called by name from native code when a share succeeds; it takes no argument.
    /// </summary>
    public void sendWeChatFriendSuccess()
    {
        // Invokes the stored success handler with no data; the fail handler is left as it is.
        Debug.Log("sendWeChatSuccess");
        if (onSendWeChatSuccess != null)
        {
            onSendWeChatSuccess();
        }
    }

    /// <summary>
    /// Invokes the stored fail handler; both slots keep their delegates afterwards for later
    /// shares.
    /// </summary>
    public void sendWeChatFriendFail()
    {
        Debug.Log("sendWeChatSFail");
        if (onSendWeChatFail != null)
        {
            onSendWeChatFail();
        }
    }

    /// <summary>
    /// second is passed through as is; its interpretation as a delay is up to the native side.
    /// </summary>
    public static void UnityPushNotification(string message, int second)
    {
        // Off device the notification is dropped, not scheduled.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterUnityPushNotification(message, second);
        }
    }

    /// <summary>
    /// Only logs the error; no stored callback is notified, so a waiting caller gets no result.
    /// </summary>
    public void requestFailed(string error)
    {
        // Only the error text is available here, so nothing ties it to a particular pending
        // request.
        Debug.Log("error----->" + error);
    }
    #endregion

    /// <summary>
    /// Share callbacks use the parameterless delegate, separate from the string-carrying server
    /// callbacks.
    /// </summary>
    static OnSendWeChatResult onSendWeChatSuccess;
    /// <summary>
    /// Filled by all three share wrappers and read by sendWeChatFriendFail.
    /// </summary>
    static OnSendWeChatResult onSendWeChatFail;
}
