using UnityEngine;
using System;
using System.Collections.Generic;
public class IOSSDKManager : MonoBehaviour
{
    private static IOSSDKManager _instance;
    
	[HideInInspector]
    public string uid;
	
    [HideInInspector]
    public string nickName;
    
    [HideInInspector]
    public string channelId;
    
    /// <summary>
    /// If no instance has been assigned yet, this falls back to searching the scene, so it can
    /// return null if no IOSSDKManager exists.
    /// </summary>
    public static IOSSDKManager instance
    {
        get
        {
            if( _instance == null )
            {
                _instance = FindObjectOfType<IOSSDKManager>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        
        // Awake assigns the instance unconditionally, so a later copy replaces any earlier one as
        // the instance.
        _instance = this;
        DontDestroyOnLoad(this.gameObject);
        Debug.LogError ("Prepare Init IOSSDK");
        // Native init starts here. initSDK receives its JSON reply and fills in channelId, uid and
        // nickName.
        IOSSDK.InitGameCenter (new OnServerCallback (initSDK));
        Debug.LogError ("End Init IOSSDK");
    }

    /// <summary>
    /// Expects a JSON object holding "channel_id", "uid" and "nickname". An empty reply leaves all
    /// three fields unchanged. A missing key throws from the dictionary indexer.
    /// </summary>
    public void initSDK(string data)
    {
        Debug.Log ("IOSSDK_Init_Success." + data);
        if(data.Length==0)
        {
            return;
        }
        Dictionary<string, System.Object> dic = JsonParser.Deserialize(data) as Dictionary<string, System.Object>;
        Debug.Log("parse end");
        // Prepending "" turns a null value into an empty string instead of throwing.
        channelId = "" + dic["channel_id"];
        Debug.Log("channelId = " + channelId);
        uid = "" + dic["uid"];
        Debug.Log("uid = " + uid);
        nickName = "" + dic["nickname"];
        Debug.Log("nickName = " + nickName);
    }
    
	/// <summary>
	/// Determines whether this instance is have net work.
	/// </summary>
	/// <returns><c>true</c> if this instance is have net work; otherwise, <c>false</c>.</returns>
    
    public bool isHaveNetWork()
    {
        return IOSSDK.IsNetWork();
    }
    
	/// <summary>
	/// Gets the channel I.
	/// </summary>
	/// <returns>The channel I.</returns>
    
    public string GetChannelID()
    {
        return IOSSDK.GetChannelID();
    }
	
	/// <summary>
	/// Gets the user id.
	/// </summary>
	/// <returns>The user id.</returns>
    
    public String GetUid()
    {
        return uid;
    }
    
    public void GetPuzzlePieces(OnServerCallback callback)
    {
        IOSSDK.GetPuzzlePiecesT(callback);
    }
    
	/// <summary>
	/// Gets the logInit.
	/// </summary>
    
    public void GetLogInit(OnServerCallback callback)
    {
        IOSSDK.GetLogInitT(callback);
    }

    public void AddRechargeLog(OnServerCallback callback, String score)
    {
        IOSSDK.AddRechargeLogT(callback, score);
    }

	/// <summary>
	/// Adds the rank data.
	/// </summary>
	/// <param name="Score">Score.</param>
	/// <param name="callback">Callback.</param>

    public void AddRankData(String Score, OnServerCallback callback)
    {
        IOSSDK.AddRankDataT(Score, callback);
    }
    public void GetRankData(String type,OnServerCallback callback)
    {
        IOSSDK.GetAddRankT(type, callback);        
    }

	/// <summary>
	/// Gets the rate.
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="callback">Callback.</param>

    public void GetRate( String score,OnServerCallback callback)
    {
        IOSSDK.GetRateT(score,callback);
    }
    
	/// <summary>
	/// Gets the packs list.
	/// </summary>
	/// <param name="callback">Callback.</param>

    public void GetPacksList(OnServerCallback callback)
    {
        IOSSDK.GetPacksListT(callback);
    }
	
	/// <summary>
	/// Gets the packs.
	/// </summary>
	/// <param name="cdkey">Cdkey.</param>
	/// <param name="callback">Callback.</param>

	public void GetPacks(string cdkey,OnServerCallback callback)
	{
		IOSSDK.GetPacks(cdkey, callback);
	}
	
	/// <summary>
	/// Gets the CDK ey.
	/// </summary>
	/// <param name="cdkey">Cdkey.</param>
	/// <param name="callback">Callback.</param>

	public void GetCDKey(string cdkey,OnServerCallback callback)
	{
		IOSSDK.GetCDKey (cdkey,callback);
	}
	
	/// <summary>
	/// Gets the action data.
	/// </summary>
	/// <param name="callback">Callback.</param>
    
    public void GetActionData(OnServerCallback callback)
    {
        IOSSDK.GetActionDataT(callback);
    }
    
	/// <summary>
	/// My the goods.
	/// </summary>
	/// <param name="callback">Callback.</param>

    public void MyGoods( string data,OnServerCallback callback)
    {
        IOSSDK.MyGoods (data,callback);
    }
	
	/// <summary>
	/// Shows the old rank.
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="score">Score.</param>

    public void ShowOldRank(string list, string score)
    {
        IOSSDK.OldRank(list, score);
    }
    
	/// <summary>
	/// Shows the kefu.
	/// </summary>
    public void ShowKefu() {
        IOSSDK.ShowKefu();
    }

	/// <summary>
	/// Shows the daijingjuan.
	/// </summary>
	/// <param name="list">List.</param>
    public void ShowDaijingjuan(String list) {
        IOSSDK.ShowDaijingjuan(list);
    }
    
	/// <summary>
	/// Shows the third banner view.
	/// </summary>
	public void ShowThirdBannerView() {
        IOSSDK.ShowThirdBannerView();
    }
    
	/// <summary>
	/// Closes the third banner.
	/// </summary>
    public void CloseThirdBanner() {
        IOSSDK.CloseThirdBanner();
    }
    
	/// <summary>
	/// Shares the we chat.
	/// </summary>
	/// <param name="score">Score.</param>
    
    public void ShareWeChat(string score)
    {
        Debug.Log("ShareWeChat__IOSSDKMANAGER");
        IOSSDK.ShareWeChat(score,onShareSuccess,null);
    }

    /// <summary>
    /// Stored as the string "0" or "1" in PlayerPrefs. "0" means no share has succeeded yet, and
    /// that is also the default when the key is missing.
    /// </summary>
    public bool isFirstShare
    {
        get
        {
            return PlayerPrefs.GetString("isFirstShare", "0") == "0";
        }
        set
        {
            PlayerPrefs.SetString("isFirstShare", value?"0":"1");
        }
    }

    /// <summary>
    /// Only a successful share clears the first-share flag. There is no fail callback, so a failed
    /// share leaves the flag set.
    /// </summary>
    void onShareSuccess()
    {
        isFirstShare = false;
    }

	/// <summary>
	/// Shows the big ad.
	/// </summary>
    
    public void ShowBigAd()
    {
        IOSSDK.ShowBigAd ();
    }
    
	/// <summary>
	/// Shows the banner ad.
	/// </summary>
	/// <param name="open">If set to <c>true</c> open.</param>

    public void ShowBannerAd(bool open)
    {
        IOSSDK.ShowBannerAd (open);
    }
    
	/// <summary>
	/// Submits the score to game center.
	/// </summary>
	/// <param name="score">Score.</param>
    
    public void SubmitScoreToGameCenter(string score)
    {
        // Scores are sent to Game Center only after the player is authenticated. Otherwise the
        // call returns quietly.
        if (!IsGameCenterAuth())
            return;

        IOSSDK.SubmitScoreToGameCenter(score);
    }
	/// <summary>
	/// Shows the IOS game center leaderboard.
	/// </summary>
    public void ShowIOSGameCenterLeaderboard()
    {
        Debug.Log("ShowIOSGameCenterLeaderboard");
        IOSSDK.ShowIOSGameCenterLeaderboard();
    }
    
	/// <summary>
	/// Gets the pk user count.
	/// </summary>
	/// <param name="callback">Callback.</param>

    public void GetPkUserCount(OnServerCallback callback)
    {
        IOSSDK.GetpkUserCount(callback);
    }
    
	/// <summary>
	/// Adds the pk score.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="callback">Callback.</param>

    public void AddPkScore(String data,OnServerCallback callback)
    {
        IOSSDK.AddPkScore(data,callback);
    }
    
	/// <summary>
	/// Pks the baomin.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="callback">Callback.</param>

    public void PkBaomin(String type,OnServerCallback callback)
    {
        IOSSDK.PkBaomin(type,callback);
    }
	
	/// <summary>
	/// Gets the score list.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="callback">Callback.</param>

	public void GetScoreList(string type,OnServerCallback callback)
	{
		IOSSDK.GetScoreList(type,callback);
	}

	/// <summary>
	/// Adds the score by mc.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="callback">Callback.</param>
    public void AddScoreByMc(String data,OnServerCallback callback)
    {
        IOSSDK.AddScoreByMc(data,callback);
    }
    
	/// <summary>
	/// Gets the user message.
	/// </summary>
	/// <param name="callback">Callback.</param>

    public void GetUserMsg(OnServerCallback callback)
    {
        IOSSDK.GetUserMsg(callback);
    }
    
	/// <summary>
	/// Updates the nickname.
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="callback">Callback.</param>

    public void UpdateNickname(String nickname,OnServerCallback callback)
    {
        IOSSDK.UpdateNickname(nickname,callback);
    }

	/// <summary>
	/// Shows the game center authenticate view.
	/// </summary>
    
    public void ShowGameCenterAuthenticateView()
    {
        IOSSDK.ShowGameCenterAuthenticateView();
        
    }

	/// <summary>
	/// Gets the IOS game center friends.
	/// </summary>
	/// <param name="callback">Callback.</param>

    public void GetIOSGameCenterFriends(Action<string> callback)
    {
        // Only one friends callback is stored. A second request before the first reply replaces
        // the earlier callback.
        onGotFriendsCallback = callback;
        Debug.Log("GetIOSGameCenterFriends");
        IOSSDK.GetIOSGameCenterFriends(new OnServerCallback(onGotFriendsData));
    }
    
    public List<GameCenterUserInfoVO> friends = new List<GameCenterUserInfoVO>();

    /// <summary>
    /// Always resets friends to a new empty list, even when the reply is empty. Callers holding the
    /// old list reference will not see the new data. On an empty reply, the callback is not
    /// invoked.
    /// </summary>
    void onGotFriendsData(string data)
    {
        Debug.Log("onGotFriendsData:" + data);
        friends.Clear();
        friends = null;
        friends = new List<GameCenterUserInfoVO>();
        if(data.Length==0)
            return;
        Debug.Log(data);
        // Expects a JSON array of objects, each with "name", "alias", "value" and a numeric
        // "rank". A non-numeric rank makes int.Parse throw, and the callback is then skipped.
        List<System.Object> json = JsonParser.Deserialize(data) as List<System.Object>;
        GameCenterUserInfoVO info = null;
        foreach (Dictionary<string,System.Object> item in json)
        {
            info = new GameCenterUserInfoVO();
            info.name = "" + item["name"];
            info.alias = "" + item["alias"];
            info.value = "" + item["value"];
            info.rank = int.Parse("" + item["rank"]);


            friends.Add(info);
        }

        if (onGotFriendsCallback != null)
        {
            // The callback gets the raw JSON. The parsed entries are only available through
            // friends.
            onGotFriendsCallback(data);
        }
        
    }
	
	/// <summary>
	/// Submits the achievement to game center.
	/// </summary>
	/// <param name="identify">Identify.</param>
	/// <param name="percent">Percent.</param>
    public void SubmitAchievementToGameCenter(string identify,double percent)
    {
        Debug.Log("SubmitAchievementToGameCenter");
        IOSSDK.SubmitAchievementToGameCenter(identify, percent);
    }
	
	/// <summary>
	/// Determines whether this instance is game center auth.
	/// </summary>
	/// <returns><c>true</c> if this instance is game center auth; otherwise, <c>false</c>.</returns>

    public bool IsGameCenterAuth()
    {
        return IOSSDK.IsGameCenterAuth();
    }

    Action<string> onGotFriendsCallback;
	
	/// <summary>
	/// Shows the third ad view.
	/// </summary>
	/// <param name="site">Site.</param>
    
    public void ShowThirdAdView(int site)
    {
        IOSSDK.ShowThirdAdView(site);
    }
	
	/// <summary>
	/// Show1006s the view.
	/// </summary>
	public void Show1006View() 
	{
		IOSSDK.Show1006View ();
	}

	/// <summary>
	/// Issends the shi wu t.
	/// </summary>
    
    public void IsSendShiWuT(string gid, string data, string payLimit, int type, OnServerCallback callback)
    {
        // The int type is passed to the native call as its decimal string, so 3 becomes "3".
        IOSSDK.isSendShiWuT(gid, data, payLimit, "" + type, callback);
    }
    
	/// <summary>
	/// Shows the CDK ey view.
	/// </summary>
    
    public void ShowCDKeyView(OnServerCallback callback)
	{
        IOSSDK.ShowCDKeyView(callback);
	}
	
	/// <summary>
	/// Shows the domob video.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="callback">Callback.</param>

	public void ShowDomobVideo(int position,OnServerCallback callback)
	{
		IOSSDK.ShowDomobVideo(position,callback);
	}
	
	/// <summary>
	/// Gets the about.
	/// </summary>
	/// <returns>The about.</returns>
	public string GetAbout()
	{
		return IOSSDK.GetAbout();
	}
	
	/// <summary>
	/// Gets the help.
	/// </summary>
	/// <returns>The help.</returns>
	public string GetHelp()
	{
		return IOSSDK.GetHelp();
	}
    
	/// <summary>
	/// Inits the activity data.
	/// </summary>
    
    public void InitActivityData()
    {
    	IOSSDK.InitActivityData ();
    }
    
	/// <summary>
	/// Sets the player score.
	/// </summary>
	/// <param name="score">Score.</param>

    public void SetPlayerScore(int score)
    {
    	IOSSDK.SetPlayerScore (score);
    }
    
	/// <summary>
	/// Sets the player drop count.
	/// </summary>
	/// <param name="dropCount">Drop count.</param>

    public void SetPlayerDropCount ( String dropCount)
    {
    	IOSSDK.SetPlayerDropCount (dropCount);
    }
    
	/// <summary>
	/// Sets the player day charge.
	/// </summary>
	/// <param name="dayCharge">Day charge.</param>

    public void SetPlayerDayCharge ( int dayCharge)
    {
    	IOSSDK.SetPlayerDayCharge (dayCharge);
    }
    
	/// <summary>
	/// Sets the player level.
	/// </summary>
	/// <param name="level">Level.</param>

    public void SetPlayerLevel ( int level)
    {
    	IOSSDK.SetPlayerLevel (level);
    }
    
	/// <summary>
	/// Sets the player total price.
	/// </summary>
	/// <param name="totalPrice">Total price.</param>

    public void SetPlayerTotalPrice ( int totalPrice)
    {
    	IOSSDK.SetPlayerTotalPrice (totalPrice);
    }
    
	/// <summary>
	/// Sets the player data.
	/// </summary>
	/// <param name="data">Data.</param>
    
    public void SetPlayerData(String data)
    {
    	IOSSDK.SetPlayerData (data);
    }
    
	/// <summary>
	/// Gets the ad page.
	/// </summary>
    
    public void GetAdPage()
    {
    	IOSSDK.GetAdPage ();
    }
    
	/// <summary>
	/// Gets the activity page.
	/// </summary>
    
    public void GetActivityPage()
    {
    	IOSSDK.GetActivityPage ();
    }

	/// <summary>
	/// Gets the activity page t.
	/// </summary>
	/// <returns><c>true</c>, if activity page t was gotten, <c>false</c> otherwise.</returns>
	public bool GetActivityPageT()
    {
    	return IOSSDK.GetActivityPageT ();
    }

	/// <summary>
	/// Shows the comment view.
	/// </summary>
	/// <param name="commentCount">Comment count.</param>
    
    public void ShowCommentView(string commentCount)
    {
    	IOSSDK.ShowCommentView (commentCount);
    }
    
	/// <summary>
	/// Gets the mail page.
	/// </summary>
    public void GetMailPage()
    {
    	IOSSDK.GetMailPage ();
    }

	/// <summary>
	/// Gets the never read mail number.
	/// </summary>
	/// <returns>The never read mail number.</returns>
	public int GetNeverReadMailNum()
	{
        return IOSSDK.GetNeverReadMailNum();
	}
    
	/// <summary>
	/// Games the archive.
	/// </summary>
	/// <param name="gameData">Game data.</param>
	/// <param name="callback">Callback.</param>
    
    public void GameArchive(string gameData, OnServerCallback callback)
    {
        IOSSDK.GameArchive(gameData, callback);
    }
    
	/// <summary>
	/// Commons the method.
	/// </summary>
	/// <param name="methodKey">Method key.</param>
	/// <param name="mothodValue">Mothod value.</param>
	/// <param name="callback">Callback.</param>
    
    public void CommonMethod(string methodKey, string mothodValue, OnServerCallback callback)
    {
        IOSSDK.CommonMethod(methodKey, mothodValue, callback);
    }
    
	/// <summary>
	/// Shows the IOS alert view.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="content">Content.</param>
	/// <param name="leftLabel">Left label.</param>
	/// <param name="rightLabel">Right label.</param>
	/// <param name="callback">Callback.</param>
    
    public void ShowIOSAlertView(string title, string content, string leftLabel, string rightLabel, OnServerCallback callback)
    {
        IOSSDK.ShowIOSAlertView(title, content, leftLabel, rightLabel, callback);
    }
    
	/// <summary>
	/// Shows the join group view.
	/// </summary>
    
    public void ShowJoinGroupView()
    {
    	IOSSDK.ShowJoinGroupView ();
    }
    
    public bool CanShowAd(int type)
    {
        return IOSSDK.CanShowAd(type);
    }
    
    public void OpenWebPageFullScreen(string url)
    {
        IOSSDK.OpenWebPageFullScreen(url);
    }
    
    public void ShareToWechat(
                                bool isShareFriend,
                                string title,
                                string desc,
                                string iconUrl,
                                string shareUrl,
                                OnSendWeChatResult successBack,
                                OnSendWeChatResult failBack
    )
    {
        IOSSDK.ShareToWechat(isShareFriend, title, desc, iconUrl, shareUrl, successBack, failBack);
    }
    
    public void ShareToWechatImage(
                                    bool isShareFriend,
                                    string title,
                                    string desc,
                                    string iconUrl,
                                    string imageData,
                                    OnSendWeChatResult successBack,
                                    OnSendWeChatResult failBack
    )
    {
        IOSSDK.ShareToWechatImage(isShareFriend, title, desc, iconUrl, imageData, successBack, failBack);
    }
	
	/// <summary>
	/// Shows the third ad in active.
	/// </summary>
	/// <param name="value">Value.</param>
	public void ShowThirdAdInActive(string value)
	{
        // The value argument is ignored. The ad always opens at site 0 through the static
        // instance.
        instance.ShowThirdAdView(0);
	}

	/// <summary>
	/// Unitys the push notification.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="second">Second.</param>
	public void UnityPushNotification(string message,int second)
	{
		IOSSDK.UnityPushNotification (message,second);
	}

	/// <summary>
	/// Mute the AudioSources while an ad is shown and restore them afterwards
	/// </summary>
	public bool stopMusicOnAd = true;
	/// <summary>
	/// Mutes every AudioSource that is currently unmuted when pause is true, and records only those
	/// sources. When pause is false it unmutes exactly that recorded set. Sources that were already
	/// muted stay muted after the ad. If this is called twice with pause true and no false call in
	/// between, the second call replaces the list. The sources from the first call are then never
	/// unmuted by this method.
	/// </summary>
	internal void SetAudioState(bool pause)
	{
        // When stopMusicOnAd is false, both the mute and the restore calls do nothing.
        if (!stopMusicOnAd) return;
        if (pause)
        {
            // A fresh list is built on each pause. The matching restore call only touches the
            // sources found and muted here.
            audios = new List<AudioSource>();
            AudioSource[] alls = FindObjectsOfType<AudioSource>();
            for (int i = 0;i<alls.Length;i++)
            {
                var item = alls[i];
                if (item == null) continue;
                // Already-muted sources are skipped so the restore step does not unmute something
                // the game muted on purpose.
                if (item.mute) continue;
                item.mute = true;
                audios.Add(item);
            }
        }
        else
        {
            // A restore call that comes before any pause does nothing.
            if (audios == null) return;
            for(int i = 0;i<audios.Count;i++)
            {
                var item = audios[i];
                // A recorded source may have been destroyed while the ad played, so destroyed
                // entries are skipped.
                if (item == null) continue;
                item.mute = false;
            }
            audios.Clear();
        }
	}

    /// <summary>
    /// Editor context-menu action that makes sure the scene has an "IOSSDKManager" object with
    /// IOSSDKManager and IOSSDK, and a "StoreKitManager" object with StoreKitManager,
    /// StoreKitBinding and IOSPaymentManager. Missing objects and components are created, and
    /// existing ones are kept.
    /// </summary>
    [ContextMenu("检测IOS框架")]
    void CheckFramework()
    {
        // True when this component sits on an object not named "IOSSDKManager". Once the required
        // objects are in place, that stray copy removes itself.
        var inThis = this.name != "IOSSDKManager";

        var sdkManager = GameObject.Find("IOSSDKManager");
        if (sdkManager == null)
        {
            sdkManager = new GameObject("IOSSDKManager");
        }

        if (sdkManager.GetComponent<IOSSDKManager>() == null)
            sdkManager.AddComponent<IOSSDKManager>();

        if (sdkManager.GetComponent<IOSSDK>() == null)
            sdkManager.AddComponent<IOSSDK>();

        var storeKit = GameObject.Find("StoreKitManager");
        if(storeKit == null)
        {
            storeKit = new GameObject("StoreKitManager");
        }
        if (storeKit.GetComponent<StoreKitManager>() == null)
            storeKit.AddComponent<StoreKitManager>();

        if (storeKit.GetComponent<StoreKitBinding>() == null)
            storeKit.AddComponent<StoreKitBinding>();

        if (storeKit.GetComponent<IOSPaymentManager>() == null)
            storeKit.AddComponent<IOSPaymentManager>();

        // Removal must come last. The lookups above still run from this component, and the newly
        // added IOSSDKManager on the named object takes its place.
        if (inThis)
        {
            // Destroy is deferred and is meant for play mode. Edit mode needs DestroyImmediate.
            if (Application.isPlaying)
                GameObject.Destroy(this);
            else
                GameObject.DestroyImmediate(this);
        }
    }

    /// <summary>
    /// Holds the sources muted by the last pause call, so the matching restore call can unmute
    /// them. It is null until the first pause.
    /// </summary>
    private List<AudioSource> audios;
}

/// <summary>
/// One Game Center friend entry parsed in onGotFriendsData. The string fields default to empty and
/// rank defaults to 0.
/// </summary>
public class GameCenterUserInfoVO
{
    public string alias = "";

    public string name = "";

    public string value = "";

    public int rank = 0;
    
}
