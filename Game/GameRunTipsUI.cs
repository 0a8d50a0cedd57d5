/*
 * Spawns and removes short-lived game feedback under one UI parent: floating numbers, crit popups,
 * coin pickups, click particles, timed banners and treasure-box reward alerts. Each spawner clones
 * a template with GameHelper.InstantiateObject, parents the clone under m_transformParent and
 * copies the template's scale. Where a position is passed in, it is a screen point that
 * GameRunUI.UICamera converts to world space. The matching Destroy methods pass the clone and its
 * template to GameHelper.DestroyObject. Coin clones are tracked in lists so OnEnable can clear
 * them while hiding the banners, and boss rewards update the static tally shared with
 * GameRunBossUI.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class GameRunTipsUI : MonoBehaviour
{
    /// <summary>
    /// Parent for every clone these methods create, so local positions and offsets are measured in
    /// its space.
    /// </summary>
    public Transform m_transformParent;

    public Text m_textCoinAdd;                          //获得币增加
    public Vector3 m_coinAddVec3;
    public float m_coinAddTime;


    public GameRunCrit m_crit;                          //暴击
    public float m_Fcrit;
    public float m_offesetCritY;

    /// <summary>
    /// Starts at -1 so the first particle duration read in ShowClick replaces it. It only grows, so
    /// the destroy delay is the longest duration seen across all clicks so far, not just the
    /// current one.
    /// </summary>
    private float m_timeClick = -1;


    public GameObject m_objectClick;



    public GameRunEnemyText m_enemyText;

    public UIModelHelper m_model;


    public Animator m_animatorBossNotDamage;

    public float m_FTime;
    public Vector3 m_vec1;
    public Vector3 m_vec2;
    public Vector3 m_vec3;
    public GameObject m_objectEffectGame;

    public GameRunCoin m_runCoin;
    public GameRunCoinEffect m_runCoinEffect;
    public float m_FrunCoin;


    public List<string> m_listStringTips;
    public GameRunBuff m_buff;

    public GameObject m_objectLastWave;
    public float m_FLastWave;

    public GameObject m_objectLeft;
    public GameObject m_objectRight;

    public float m_Fdela;
    public GameObject m_objecRed;
    [HideInInspector]
    public List<GameObject> m_listCoins = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> m_listCoinsEffect = new List<GameObject>();

    public void ShowLeftRightEnemyTips(bool left, bool right)
    {
        m_objectLeft.SetActive(left);
        m_objectRight.SetActive(right);
    }

    public void ShowBuff(string info)
    {
        // The clone copies the template's local scale, rotation and position, so it appears
        // exactly where the template was laid out under the parent.
        GameObject obj = GameHelper.InstantiateObject(m_buff.gameObject);
        obj.transform.SetParent(m_transformParent);
        obj.transform.localScale = m_buff.transform.localScale;
        obj.transform.localRotation = m_buff.transform.localRotation;
        obj.transform.localPosition = m_buff.transform.localPosition;
        GameRunBuff buff = obj.GetComponent<GameRunBuff>();
        buff.init(info, m_buff.gameObject);
    }

    public void ShowLastWave()
    {
        m_objectLastWave.SetActive(true);
        // Cancelling first restarts the hide timer instead of stacking invokes. For example, with
        // m_FLastWave 3, calls at 0s and 1s hide the banner at 4s.
        CancelInvoke("invoke_hideWave");
        Invoke("invoke_hideWave", m_FLastWave);
    }

    void invoke_hideWave()
    {
        m_objectLastWave.SetActive(false);
    }

    public void ShowCoin(TypeCollection itemID, Vector3 pos)
    {
        // The incoming point is in screen space and must be converted before it is assigned to
        // transform.position.
        pos = GameRunUI.UICamera.ScreenToWorldPoint(pos);
        GameObject obj = GameHelper.InstantiateObject(m_runCoin.gameObject);
        obj.transform.SetParent(m_transformParent);
        obj.transform.localScale = m_runCoin.transform.localScale;
        obj.transform.localRotation = m_runCoin.transform.localRotation;
        obj.transform.position = pos;
        Vector3 vec = obj.transform.localPosition;
        vec.z = 0;
        m_listCoins.Add(obj);
        GameRunCoin coin = obj.GetComponent<GameRunCoin>();
        // The coin gets the converted start point and the template's world position.
        coin.init(itemID, pos, m_runCoin.transform.position);
    }

    public void ShowCoinEffect()
    {
        GameObject obj = GameHelper.InstantiateObject(m_runCoinEffect.gameObject);
        obj.transform.SetParent(m_transformParent);
        obj.transform.localScale = m_runCoinEffect.transform.localScale;
        obj.transform.localRotation = m_runCoinEffect.transform.localRotation;
        obj.transform.localPosition = m_runCoinEffect.transform.localPosition;
        // Tracked so ClearCoinEffect can remove it later.
        m_listCoinsEffect.Add(obj);
        GameRunCoinEffect coin = obj.GetComponent<GameRunCoinEffect>();
        coin.init(m_runCoinEffect.gameObject);
    }

    public void ClearCoin()
    {
        for (int i = 0; i < m_listCoins.Count; i++)
        {
            // The list is cleared only after the loop, so the indexes stay valid while each clone
            // is returned with its template.
            GameHelper.DestroyObject(m_listCoins[i], m_runCoin.gameObject);
        }
        m_listCoins.Clear();
    }

    public void ClearCoinEffect()
    {
        for (int i = 0; i < m_listCoinsEffect.Count; i++)
        {
            GameHelper.DestroyObject(m_listCoinsEffect[i], m_runCoinEffect.gameObject);
        }

        m_listCoinsEffect.Clear();
    }

    public void PlayFuzzyCamera(bool isShow)
    {
        m_objectEffectGame.SetActive(isShow);
    }

    public void PlayNPCBoxAnimation(Dictionary<PickUpType, int> dict)
    {
        // Sets up the model before the chest animation; the callback resets it with a null Item
        // once the animation finishes.
        m_model.init(120, false);
        m_model.PlayTreasureAnimation(() =>
        {
            m_model.init((Item)null, false, false);
            // Each entry appends its enum name, "X", its count and a newline; for example, a key
            // named K with value 3 adds "KX3". The tip is shown only when the dictionary has
            // entries.
            string show = "恭喜您获得: ";
            foreach (KeyValuePair<PickUpType, int> pair in dict)
            {
                show += System.Enum.GetName(typeof(PickUpType), pair.Key) + "X" + pair.Value + "\n";
            }
            if (dict.Count > 0)
                UIManager.instance.showAlertTip(show);
        }, true, true);
    }

    /// <summary>
    /// Alias for the static list owned by GameRunBossUI; entry i maps itemId to the accumulated
    /// count for boss slot i.
    /// </summary>
    List<Dictionary<int, int>> m_bossCount
    {
        get
        {
            return GameRunBossUI.s_bossCount;
        }
    }

    public void PlayBossBoxAnimation()
    {
        m_model.init(120, false);
        // The index is taken mod 4, so slots cycle through 0 to 3; for example, s_bossIndex 6 uses
        // slot 2. The rewards are fetched before the animation starts.
        List<Item> dict = BossSystem.instance.getRewardItem(GameRunBossUI.s_bossIndex % 4);

        Dictionary<int, int> tmp = new Dictionary<int, int>();
        m_model.PlayTreasureAnimation(() =>
        {
            m_model.init((Item)null, false, false);
            string show = "恭喜您获得: ";
            foreach (Item pair in dict)
            {
                show += pair.name + "X" + pair.Count + "\n";
                // Dictionary.Add throws ArgumentException if the reward list repeats an itemId,
                // which would end the callback before the tally update and the index increment.
                tmp.Add(pair.itemId, pair.Count);
                ItemManager.instance.AddItem(pair.itemId, pair.Count);
            }
            UIManager.instance.showAlertTip(show);


            int index = GameRunBossUI.s_bossIndex % 4;
            // If the slot already exists, counts are merged per itemId. Otherwise tmp is appended,
            // and it becomes slot index only when index equals the list's Count; for example,
            // Count 2 and index 2 appends at 2.
            if (index < GameRunBossUI.s_bossCount.Count)
            {
                foreach (KeyValuePair<int, int> pair in tmp)
                {
                    if (m_bossCount[index].ContainsKey(pair.Key))
                    {
                        m_bossCount[index][pair.Key] += pair.Value;
                    }
                    else
                    {
                        m_bossCount[index].Add(pair.Key, pair.Value);
                    }
                }
                // The index advances in both branches, so each box opening moves on to the next
                // slot.
                GameRunBossUI.s_bossIndex++;
            }
            else
            {
                m_bossCount.Add(tmp);
                GameRunBossUI.s_bossIndex++;
            }
        }, true, true);
    }

    /// <summary>
    /// This overload receives itemId-to-count rewards directly. It looks up names through
    /// ItemManager, adds the items to the inventory and leaves the boss tally untouched.
    /// </summary>
    public void PlayBossBoxAnimation(Dictionary<int, int> dict)
    {
        m_model.init(120, false);
        m_model.PlayTreasureAnimation(() =>
        {
            m_model.init((Item)null, false, false);
            if (dict.Count > 0)
            {
                string show = "恭喜您获得: ";
                foreach (KeyValuePair<int, int> pair in dict)
                {
                    Item item = ItemManager.instance.GetItem(pair.Key);
                    show += item.name + "X" + pair.Value + "\n";
                    ItemManager.instance.AddItem(pair.Key, pair.Value);
                }
                UIManager.instance.showAlertTip(show);
            }
        }, true, true);
    }

    public void PlayBossNotDamage(Vector3 position)
    {
        position =  GameRunUI.UICamera.ScreenToWorldPoint(position);
        GameObject obj = GameHelper.InstantiateObject(m_animatorBossNotDamage.gameObject);
        obj.transform.SetParent(m_transformParent);
        obj.transform.localScale = m_animatorBossNotDamage.transform.localScale;
        obj.transform.position = position;
        Animator animator = obj.GetComponent<Animator>();
        animator.Play(0);
    }

    /// <summary>
    /// Counterpart of PlayBossNotDamage; the caller passes the clone it was given.
    /// </summary>
    public void DestroyBossNotDamage(GameObject obj)
    {
        GameHelper.DestroyObject(obj, m_animatorBossNotDamage.gameObject);
    }

    public void initBufferPoor()
    {

    }

    public void ShowNumberFlyingCrit(int showNumber, Vector3 position)
    {
        position =  GameRunUI.UICamera.ScreenToWorldPoint(position);
        GameObject obj = GameHelper.InstantiateObject(m_crit.gameObject);
        obj.transform.SetParent(m_transformParent);
        obj.transform.localScale = m_crit.transform.localScale;
        obj.transform.position = position;
        // After the world placement, the popup is lifted by m_offesetCritY in parent-local units,
        // and local z is zeroed so it sits on the parent's plane.
        Vector3 vec = obj.transform.localPosition;
        vec.y += m_offesetCritY;
        vec.z = 0;
        obj.transform.localPosition = vec;
        GameRunCrit number = obj.GetComponent<GameRunCrit>();
        number.init(showNumber, m_crit.gameObject, m_Fcrit);
    }

    public void DestroyCritFlying(Transform tf)
    {
        GameHelper.DestroyObject(tf.gameObject, m_crit.gameObject);
    }

    public void ShowNumberEnemy(int showNumber, Vector3 position)
    {
        position =  GameRunUI.UICamera.ScreenToWorldPoint(position);
        GameObject obj = GameHelper.InstantiateObject(m_enemyText.gameObject);
        // Activated explicitly, so an inactive template still yields a visible clone.
        obj.SetActive(true);
        obj.transform.SetParent(m_transformParent);
        obj.transform.localScale = m_enemyText.transform.localScale;
        obj.transform.position = position;
        GameRunEnemyText number = obj.GetComponent<GameRunEnemyText>();
        // Non-negative values get a "+" prefix: 5 becomes "+5" and 0 becomes "+0", while -3 keeps
        // its own minus sign as "-3".
        number.init(showNumber >= 0 ? string.Format("+{0}", showNumber) : string.Format("{0}", showNumber));
    }

    public void DestroyEnemy(Transform tf)
    {
        GameHelper.DestroyObject(tf.gameObject, m_enemyText.gameObject);
    }

    public void ShowNumberFlying(int showNumber, Vector3 positon)
    {
        positon =  GameRunUI.UICamera.ScreenToWorldPoint(positon);
        Text text = GameHelper.InstantiateObject(m_textCoinAdd.gameObject).GetComponent<Text>();
        text.transform.SetParent(m_transformParent);
        text.text = showNumber >= 0 ? string.Format("+{0}", showNumber): string.Format("{0}", showNumber);
        text.transform.localScale = m_textCoinAdd.transform.localScale;
        text.transform.position = positon;
        Animator animator = text.GetComponent<Animator>();
        animator.Play(0);
    }

    public void DestroyCoinAdd(Transform tf)
    {
        // DOTween moves the text by m_coinAddVec3, relative to where it is, over m_coinAddTime
        // seconds. Because the tween is blendable it can combine with other tweens, and the text
        // is destroyed only when the move completes.
        tf.DOBlendableLocalMoveBy(m_coinAddVec3, m_coinAddTime, false).OnComplete(() =>
        {
            GameHelper.DestroyObject(tf.gameObject, m_textCoinAdd.gameObject);
        });
    }

    int type = 0;
    int data = 0;
    int num = 0;
    public void ShowClick(Vector3 position)
    {
        position = GameRunUI.UICamera.ScreenToWorldPoint(position);
        GameObject obj = GameHelper.InstantiateObject(m_objectClick);
        obj.transform.SetParent(m_transformParent);
        obj.transform.position = position;
        obj.transform.localScale = m_objectClick.transform.localScale;
        // Includes particle systems on the root as well as its children, and each one is started
        // here.
        ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem par in particles)
        {
            par.Play();
            if (m_timeClick < par.duration)
            {
                m_timeClick = par.duration;
            }
        }
        // Destruction is delayed by m_timeClick, so the longest particle effect seen so far can
        // finish.
        GameHelper.DestroyObject(obj, m_objectClick,m_timeClick);
    }

    public void ShowRedImage()
    {
        m_objecRed.SetActive(true);
        CancelInvoke("invoke_redImage");
        // Same restart pattern as ShowLastWave: repeated hits keep the red overlay up until
        // m_Fdela seconds after the last one.
        Invoke("invoke_redImage",m_Fdela);
    }

    public void OnEnable()
    {

        // Re-enabling the panel hides every timed or directional overlay and removes leftover coin
        // clones. Banners whose invokes were pending when the panel was disabled start hidden this
        // way.
        m_objecRed.SetActive(false);
        m_objectLastWave.SetActive(false);
        m_objectLeft.SetActive(false);
        m_objectRight.SetActive(false);
        ClearCoin();
        ClearCoinEffect();
    }

    void invoke_redImage()
    {
        m_objecRed.SetActive(false);
    }
}
