/*
 * Drives the end-of-level result panel: the static Show routes a win through ShowWin, which opens
 * the pooled panel and runs init on the single instance, while a loss is handed whole to
 * ModelLevelImpl. init stores the GameOverMessage, rolls drop items into the inventory, and then
 * Refresh redraws the reward rows, the star animations, the buttons, the win and lose objects, the
 * drop slots and the first-pass guide. The message's starNumber and bestStarNum decide which
 * reward rows are marked received and which tiers the rewarded-video callback grants a second
 * time. enableButton is set on each init and cleared after the double reward, and it gates both
 * the video and the share buttons.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UIGameResult : IptvPanel {
    #region 变量
    public const string c_name = "UIGameResult"; //名称
    /// <summary>
    /// Assigned in Awake; the static Show and ShowWin dereference it, so the panel must have awoken
    /// before a win is shown.
    /// </summary>
    public static UIGameResult instance;  //单例

    /// <summary>
    /// Stays false unless Awake runs on iOS, where the server parameter sets it; when true, init
    /// hides the video button.
    /// </summary>
    private bool isOpenShare;

    private bool m_isSuccess; // 是否成功
    public DOTweenAnimation m_TitleSuccess, m_TitleFail;

    private GameOverMessage m_message;
    public List<RewardItemUI> m_listRewardItem0; // 三星奖励
    public List<RewardItemUI> m_listRewardItem1; // 二星奖励
    public List<RewardItemUI> m_listRewardItem2; // 一星奖励
    public string m_stringRewardFormat;

    public float m_intervalX;
    public List<Animator> m_listAniamtorStar;
    public List<GameObject> m_listObjectReceived;

    public ShareConfig shareConfig;
    public Text m_textCoins;                  //获得金币
    public Text m_textCoinsAdd;
    GameModel m_type;
    public ButtonPayConfig m_buttonMenu;      //菜单按钮管理
    /// <summary>
    /// Seeded from bestStarNum in init and compared against starNumber by m_isEnableClick.
    /// </summary>
    private int m_receivedIndex = 0;  // 已经大概了几星;

    // 幸运物品部分
    private Vector3 m_vec3MenuStart = Vector3.zero; //菜单初始坐标
    public Vector3 m_vec3MenuOne;             //菜单单按钮坐标 

    public ButtonPayConfig m_buttonUpgrade;   //升级按钮管理
    public string m_stringUpgrade;  //升级用得物品名称

    private int m_ILuckyOld;          //幸运物品的数量
    private int m_ILuckyNew;          //幸运物品的数量
    /// <summary>
    /// Each get or set goes straight to PlayerUtils storage under "UIGameResult_Lucky", so the
    /// value persists across sessions and reads 0 until first saved.
    /// </summary>
    private int m_ILuckyValue
    {
        get{
            return PlayerUtils.GetInt("UIGameResult_Lucky", 0);
        }
        set{
            PlayerUtils.Save("UIGameResult_Lucky", value);
        }
    }
    public List<int> m_listStarLucky; //幸运增加值

    public GameObject m_objectNormal; // 原本的倍数结果
    public Vector3 m_vec3Success; 
    public Vector3 m_vec3Fail;
    public Text m_textButtonUpgradeUnlock;
    public List<string> m_listStringUpgradeUnlock;

    public List<GameObject> m_listObjectSuccess;
    public List<GameObject> m_listObjectFail;

    public GameObject m_model;
    public List<RewardItemUI> m_listDropItemUI;
    public List<GameObject> m_listObjectModelOpen;
    /// <summary>
    /// Rebuilt by receiveDrop on every init and left empty on a loss; its count decides how many
    /// m_listDropItemUI slots are shown, so there must be at least as many slots as drops that can
    /// land.
    /// </summary>
    private List<Item> m_listDropItem = new List<Item>();
    public GameObject m_objectPackage;


    public GameObject m_againObj;
    public GameObject m_mainObj;
    public GameObject m_videoObj;
    public GameObject m_shareObj;
    public GameObject m_finger;

    /// <summary>
    /// Random index picked on each init; the same index feeds both the button label and
    /// ShowResultUnlockUpgrade, so the text always matches the action it opens.
    /// </summary>
    int m_IUnlockUpgrade;
    bool enableButton;
    private List<Item> m_listItemLucky = new List<Item>(); 	//幸运物品清单
	#endregion

    #region 外部操作接口
    public void Awake() {
        instance = this;
        if (GameHelper.IsIOS)
        {
            isOpenShare = GetBoolParam("isOpenShare", true);
        }
    }
    /// <summary>
    /// True once the stored best covers this run; for example bestStarNum 2 and starNumber 3 gives
    /// 2 &gt;= 3, which is false.
    /// </summary>
    private bool m_isEnableClick {  // 是否可以点击箱子
        get{
            return m_receivedIndex >= m_message.starNumber;
        }
    }

    // 胜利
    public static void Show(GameOverMessage message, bool isSuccess = true) {
        // Only a win opens this panel; a loss is delegated entirely to ModelLevelImpl, so init and
        // Refresh here do not run for it.
        if (isSuccess) {
            ShowWin(message, isSuccess);
            ShowCommentView();
            ModelLevelUIController.ModelLevelImpl.PlayWinMusic();
        }else {
            ModelLevelUIController.ModelLevelImpl.ShowGameResultFailure(isSuccess, message);
            ModelLevelUIController.ModelLevelImpl.PlayFailMusic();
        }
    }

    public static void ShowCommentView() {
        // The exact string "0", which is also the default when the key is missing, skips the
        // prompt; any other value, including an empty string, is forwarded to the iOS SDK.
        string countstr = ServerData.GetStringParam("commentCount", "0");
        if (countstr.CompareTo("0") == 0) {
            return;
        }else {
            IOSSDKManager.instance.ShowCommentView(countstr);
        }
    }
    private static Action<ShareConfig> m_showSharePanel;
    /// <summary>
    /// OnClickShare does nothing until a callback has been stored here.
    /// </summary>
    public static void InitShareConfig(Action<ShareConfig> showSharePanel) {
        m_showSharePanel = showSharePanel;
    }

    /// <summary>
    /// 成功得显示
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="isSuccess">是否成功</param>
    private static void ShowWin(GameOverMessage message, bool isSuccess) {
        // The game view is hidden and the panel shown first, then OnEnablef reads the hero type
        // before init fills the panel.
        ModelLevelUIController.ModelLevelImpl.HideGameRun();
        GameHelper.ShowPanelPoor(UIManager.instance,c_name); //显示GUI界面
        instance.OnEnablef();
        instance.init(message, isSuccess);
    }

    private int FirstCustom_Pass {
        // Persisted in PlayerPrefs; RefreshGuid moves it from 0 to 1 and from 2 to 3.
        get { return PlayerPrefs.GetInt("challenge_firstCustom_pass",0); }
        set { PlayerPrefs.SetInt("challenge_firstCustom_pass",value);}
    }

    /// <summary>
    /// 界面的初始化
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="isSuccess">是否成功</param>
    private void init(GameOverMessage message, bool isSuccess) {
        transform.localPosition = new Vector3(0, 0, 2000);
        // log
        ModelLeveLDebugLog.SendPageLog(ModelLevelPageID.关卡结算界面);
        m_isSuccess = isSuccess;
        // Random.Range with ints excludes the maximum, so the index falls in [0, Count); the list
        // needs at least one entry for RefreshButtonUpgrade to index it.
        m_IUnlockUpgrade = UnityEngine.Random.Range(0, m_listStringUpgradeUnlock.Count);
        // log
        ModelLevelUIController.ModelLevelImpl.SendGameOverLog(m_isSuccess);
        m_message = message;
        // Seeds m_receivedIndex from the best stars recorded for the level.
        m_receivedIndex = m_message.bestStarNum;
        m_textCoins.text = LTUIInterface.instance.mInf.getSingleRoundCoin().ToString();
        m_textCoinsAdd.text = null;
        //菜单的原始位置
        if (m_vec3MenuStart == Vector3.zero) {
            // Captured only while still Vector3.zero, so the first init records the menu button's
            // authored position and later layout changes do not overwrite it.
            m_vec3MenuStart = m_buttonMenu.transform.localPosition;
        }
        // Drops are rolled before Refresh because RefreshDropItemUI reads the list they fill.
        receiveLucky();
        receiveDrop();
        Refresh();
        m_shareObj.SetActive(false);
        // The video button appears only when sharing is off.
        m_videoObj.SetActive(!isOpenShare);
        // Re-arms the video and share buttons for this result.
        enableButton = true;
    }
    private void initModelOpen() {
        ModelLevelUIController.ModelLevelImpl.tresureInit(m_model);
    }
    /// <summary>
    /// 判定掉落概率，可以获得多个物品
    /// </summary>
    private void receiveDrop() {
        // A fresh list on every call keeps earlier results from lingering; a loss returns it
        // empty.
        m_listDropItem = new List<Item>();
        if (!m_isSuccess)
            return;
        List<DropItem> drops = m_message.Full_Message.getDropItems();
        Item item;
        foreach (DropItem drop in drops)
        {
            // Range(0, 100) yields 0 to 99, so probality works as a percent: 30 lands on rolls 0
            // to 29, 0 never lands and 100 or more always does. Each entry rolls independently, so
            // several can land at once.
            if (UnityEngine.Random.Range(0, 100) < drop.probality)
            {
                item = ItemManager.instance.CloneItem(drop.item.itemId, drop.item.Count);
                // The cloned item is added to the inventory at once and also kept for display.
                ItemManager.instance.AddItem(item.itemId, item.Count);
                m_listDropItem.Add(item);
            }
        }
    }
    private void receiveLucky() {
	}
    #endregion

    #region 内部更新函数

    #region 胜利一切公共Refresh
    /// <summary>
    /// VIP players skip the ad; every other part is redrawn on each call.
    /// </summary>
    public void Refresh() {
        if (!VIPManager.isVip()) {
            ShowThirdView();
        }
        RefreshReward();
        RefreshAnimator();
        RefreshButton();
        RefreshButtonUpgrade();
        RefreshSuccessFail();
        RefreshDropItemUI();
        RefreshGuid();
    }

    private void ShowThirdView() {
        // The ad item's count picks the video position: 1 to 10 map to MissionResult1 to
        // MissionResult10, for example 4 gives MissionResult4, while 0 or less keeps MissionResult
        // and above 10 also uses MissionResult.
        int itemCount = ItemManager.instance.GetItem(ItemID.关卡界面_广告).Count;
        if (itemCount <= 10) {
            DomobVideoPosType posType = DomobVideoPosType.MissionResult;
            switch (itemCount)
            {
                case 1:
                    {
                        posType = DomobVideoPosType.MissionResult1;
                        break;
                    }
                case 2:
                    {
                        posType = DomobVideoPosType.MissionResult2;
                        break;
                    }
                case 3:
                    {
                        posType = DomobVideoPosType.MissionResult3;
                        break;
                    }
                case 4:
                    {
                        posType = DomobVideoPosType.MissionResult4;
                        break;
                    }
                case 5:
                    {
                        posType = DomobVideoPosType.MissionResult5;
                        break;
                    }
                case 6:
                    {
                        posType = DomobVideoPosType.MissionResult6;
                        break;
                    }
                case 7:
                    {
                        posType = DomobVideoPosType.MissionResult7;
                        break;
                    }
                case 8:
                    {
                        posType = DomobVideoPosType.MissionResult8;
                        break;
                    }
                case 9:
                    {
                        posType = DomobVideoPosType.MissionResult9;
                        break;
                    }
                case 10:
                    {
                        posType = DomobVideoPosType.MissionResult10;
                        break;
                    }
            }
            GameHelper.ShowDomobVideo(posType);
        }else {
            GameHelper.ShowDomobVideo(DomobVideoPosType.MissionResult);
        }
    }

    private void RefreshGuid() {
        // On the first result with an ad count of exactly 1, the guide finger replaces the again
        // button and the main button shifts 110 units left; setting the flag to 1 means later
        // results take the else branch.
        int count = ItemManager.instance.GetItem(ItemID.关卡界面_广告).Count;
        if (count == 1 && FirstCustom_Pass == 0 )
        {
            FirstCustom_Pass = 1;
            m_againObj.SetActive(false);
            m_finger.SetActive(true);
            m_mainObj.transform.localPosition = new Vector3(m_mainObj.transform.localPosition.x - 110, m_mainObj.transform.localPosition.y);
        } else {
            m_againObj.SetActive(true);
            m_finger.SetActive(false);
        }
        // Advances the flag from 2 to 3 when the count is 2.
        if (count == 2 && FirstCustom_Pass == 2 ) {
            FirstCustom_Pass = 3;
        }
       
    }

    private void RefreshModel() {
        // The callback runs after the treasure model opens and reveals the opened objects, the
        // drop slots and the package; the last argument is true only for a win with at least one
        // star.
        ModelLevelUIController.ModelLevelImpl.treasureOpen(m_model, () =>
        {
            foreach (GameObject go in m_listObjectModelOpen)
            {
                go.SetActive(true);
            }
            RefreshDropItemUI();
            RefreshPackage();
        }, false, m_isSuccess && m_message.starNumber > 0);
    }

    private void RefreshDropItemUI() {
        // The package stays hidden until RefreshPackage decides whether to show it.
        m_objectPackage.SetActive(false);
        int i = 0;
        for (; i < m_listDropItem.Count; i++) {
            m_listDropItemUI[i].gameObject.SetActive(true);
            m_listDropItemUI[i].init(m_listDropItem[i], "");
        }
        for (i = m_listDropItem.Count; i < m_listDropItemUI.Count; i++) {
            m_listDropItemUI[i].gameObject.SetActive(false);
        }
    }
    private void RefreshPackage() {
        // The package shows with 1.1f only on a three-star win; every other case passes -1.
        if (m_isSuccess && m_message.starNumber == 3) {
            ModelLevelUIController.ModelLevelImpl.showPackage(m_objectPackage, 1.1f);
        }else {
            ModelLevelUIController.ModelLevelImpl.showPackage(m_objectPackage, -1);
        }
    }
    private void RefreshSuccessFail() {
        foreach (GameObject go in m_listObjectSuccess) {
            go.SetActive(m_isSuccess);
        }
        foreach(GameObject go in m_listObjectFail) {
            go.SetActive(!m_isSuccess);
        }
    }
    private void RefreshButtonUpgrade() {
        m_textButtonUpgradeUnlock.text = m_listStringUpgradeUnlock[m_IUnlockUpgrade];
    }
    private void RefreshButton() {
        ModelLevelUIController.ModelLevelImpl.RefreshResultButton(m_buttonMenu, m_buttonUpgrade, m_vec3MenuStart, m_vec3MenuOne, m_stringUpgrade);
    }
    private void RefreshAnimator() {
        StartCoroutine("RefreshAnimator1");
    }
    /// <summary>
    /// Hides every star and received marker, plays the win or lose title tween and waits its delay,
    /// then reveals each earned star in turn, and finally turns on received markers one per frame.
    /// </summary>
    IEnumerator RefreshAnimator1() {
        foreach (Animator ani in m_listAniamtorStar) {
            ani.gameObject.SetActive(false);
        }
        foreach(GameObject go in m_listObjectReceived) {
            go.SetActive(false);
        }
        if (m_isSuccess) {
            m_TitleSuccess.gameObject.SetActive(true);
            m_TitleSuccess.transform.localPosition = m_vec3Success;
            m_TitleSuccess.DORestart();
            m_TitleFail.gameObject.SetActive(false);
            yield return new WaitForSeconds(m_TitleSuccess.delay);
        } else {
            m_TitleSuccess.gameObject.SetActive(false);
            m_TitleFail.gameObject.SetActive(true);
            m_TitleFail.transform.localPosition = m_vec3Fail;
            m_TitleFail.DORestart();
            yield return new WaitForSeconds(m_TitleFail.delay);
        }
        if (m_isSuccess) {
            for (int i = 0; i < m_message.starNumber; i++) {
                m_listAniamtorStar[i].gameObject.SetActive(true);
                m_listAniamtorStar[i].Play(0);
                // Every wait uses the current state length of the first star's animator, not that
                // of the star just played.
                yield return new WaitForSeconds(m_listAniamtorStar[0].GetCurrentAnimatorStateInfo(0).length);
            }
        }

        // On a win, rows up to the larger of this run and the best are marked, so best 3 with 1
        // star now marks three rows; a loss marks none. The list must hold that many entries.
        for (int i = 0; i < (m_isSuccess ? Mathf.Max(m_message.starNumber, m_message.bestStarNum) : 0); i++) {
            m_listObjectReceived[i].SetActive(true);
            yield return null;
        }

    }
    /// <summary>
    /// 胜利时的奖励
    /// </summary>
    private void RefreshReward() {
        List<List<RewardItemUI>> listList = new List<List<RewardItemUI>>();
        listList.Add(m_listRewardItem0);
        listList.Add(m_listRewardItem1);
        listList.Add(m_listRewardItem2);
        // 只显示获得得星级的
        for (int i = 0; i < listList.Count; i++) {
            // Rows beyond the number of reward tiers are hidden, and the others shown again, through the
            // parent of that row's received marker, so m_listObjectReceived needs at least three entries.
            if (i >= m_message.Star_Reward.Length) {
                m_listObjectReceived[i].transform.parent.gameObject.SetActive(false);
            } else {
                m_listObjectReceived[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // Caps the tiers at the three rows, so five tiers fill three and two tiers fill two.
        int j = m_message.Star_Reward.Length > listList.Count ? listList.Count : m_message.Star_Reward.Length;
        for (int i = 0; i < j; i++) {
            for (int k = 0; k < m_message.Star_Reward[i].Count; k++) {
                if (k >= listList[i].Count) {
                    // A row grows by cloning its first template under the same parent with the
                    // same scale and rotation, and the clone stays in the list for later results;
                    // each row needs at least one template.
                    var unit = Instantiate( listList[i][0]);
                    unit.transform.parent = listList[i][0].transform.parent;
                    unit.transform.localScale = listList[i][0].transform.localScale;
                    unit.transform.localRotation = listList[i][0].transform.localRotation;
                    listList[i].Add(unit);
                }
                listList[i][k].gameObject.SetActive(true);
                // Items are laid out from the first template's position; k = 2 with m_intervalX
                // 120 sits 240 units to its right.
                listList[i][k].transform.localPosition = listList[i][0].transform.localPosition + new Vector3(k * m_intervalX, 0);
                Item item = ItemManager.instance.CloneItem(m_message.Star_Reward[i][k].itemId, m_message.Star_Reward[i][k].Count);
                listList[i][k].init(item, m_stringRewardFormat);
            }
            // Hides clones left over from an earlier result that had more items.
            for (int k = m_message.Star_Reward[i].Count; k < listList[i].Count; k++) {
                listList[i][k].gameObject.SetActive(false);
            }
        }
    }
    #endregion
    #endregion
    #region Button事件
    public void OnClose() {
        // Passes 0, while OnClickMap passes 1 when IsBackMap is true.
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0);
    }
    public override void Cancel() {
        OnClose();
    }
    public static bool s_isBackMap {
        get {
            return ModelLevelUIController.ModelLevelImpl.IsBackMap();
        }
    }
    public void OnClickVideo() {
        if (enableButton) {
            // OnDoubleReward runs as the video callback only while the button is armed.
            GameHelper.ShowDomobVideo(DomobVideoPosType.MainSprited, OnDoubleReward);
        } else {
            UIManager.instance.showAlertTip("Can not receive repeatedly");
        }
    }
    public void OnDoubleReward() {
        string str = "Congratulations!You get:";
        // Grants the tiers the win granted (the stars earned above the previous best) a second time and
        // lists them as "nameXcount" lines for the alert.
        for (int i = m_message.bestStarNum; i < m_message.starNumber && i < m_message.Star_Reward.Length; i++) {
            for (int j = 0; j < m_message.Star_Reward[i].Count; j++) {
                Item item = ItemManager.instance.CloneItem(m_message.Star_Reward[i][j].itemId, m_message.Star_Reward[i][j].Count);
                ItemManager.instance.AddItem(item.itemId, item.Count);
                str += item.name + "X" + item.Count + "\n";
            }
        }
        // Blocks further video or share claims until the next init re-arms them.
        enableButton = false;
        UIManager.instance.showAlertTip(str);
    }
    public void OnClickShare() {
        // With no callback stored by InitShareConfig the click is ignored, and this path does not
        // clear enableButton.
        if (m_showSharePanel != null) {
            if (enableButton)
            {
                m_showSharePanel(shareConfig);
            }
            else
            {
                UIManager.instance.showAlertTip("Can not receive repeatedly!");
            }
        }
    }
    public void OnClickMap() {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
		ModelLevelUIController.ModelLevelImpl.OnGameOver(s_isBackMap ? 1: 0);
    }
    public void OnClickUpgrade() {
        ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.关卡结算升级按钮);
        ModelLevelUIController.ModelLevelImpl.UpdatePlayer(false);
    }
	public void OnEnablef() {
		// Caches the hero data value as a GameModel for getType.
		m_type = (GameModel)GameDataManager.getVali(G_DataType.HERO,false);
	}
	public GameModel getType() {
		return m_type;
	}
    public void OnClickUnlockUpgrade() {
        // Uses the same index that picked the button's label in init.
        ModelLevelUIController.ModelLevelImpl.ShowResultUnlockUpgrade(m_IUnlockUpgrade);
        if (!m_isSuccess) {
            AldeniaManager.instance.logSender.SendPageLog(false,"失败界面","提升掉率/立即合成按钮","");
        }else {
            AldeniaManager.instance.logSender.SendPageLog(false,"胜利界面","提升战力按钮","");
        }
    }
    #endregion


    public void OnClickGiftLog() {
        if (!m_isSuccess) {
            AldeniaManager.instance.logSender.SendPageLog(false,"失败界面","礼包按钮","");
        }else {
            AldeniaManager.instance.logSender.SendPageLog(false,"胜利界面","礼包按钮","");
        }
    }

    #region 服务器获取参数
    /// <summary>
    /// A missing key leaves an empty string, which fails to parse and returns the default; "1"
    /// gives true, "0" or "-3" gives false, and text such as "yes" keeps the default.
    /// </summary>
    private bool GetBoolParam(string key, bool defaultVal)
    {
        string iParam = "";
        if (ServerData.Dynamicparams.ContainsKey(key))
        {
            iParam = ServerData.Dynamicparams[key];
        }
        int value = -1;
        if (int.TryParse(iParam, out value))
        {
            defaultVal = (value > 0) ? true : false;
        }
        return defaultVal;
    }
    #endregion
}
