/*
 * UIPackagePet opens the pet package panel and plays its music. UIPackagePetAnimation collects up
 * to five pet animators under a fixed child path and freezes them. When it is enabled while the
 * "PetUI" panel is active, it animates one randomly chosen pet at a time. RandomPlay picks a pet
 * not yet played in the current round, runs it and freezes the others. A coroutine waits for that
 * pet's animation to finish and then calls RandomPlay again, so the cycle continues until the
 * coroutine is stopped. The public PlayPetNAction methods trigger single pets on demand.
 */
using System.Collections;
using System.Collections.Generic;
using EventReason = EventSenderDPlus.EventReason;
using Object = System.Object;
using UnityEngine;

public class UIPackagePet : UIPackageBasic
{
    public const string c_name = "UIPackagePet";
    public static UIPackagePet instance;

    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.init(payPos, (int) PayID.package_pet, c_name, callback);

        MusicManager.instance.PlayPackagePet();
    }
}

public class UIPackagePetAnimation : MonoBehaviour
{
    public List<Animator> m_petAnimator;  //宠物动画数组
    /// <summary>
    /// Index of the pet currently playing; it is -1 until the first pick and is read by
    /// CheckAnimatorFinish.
    /// </summary>
    private int ind=-1;
    /// <summary>
    /// Indices already played in the current round, used to avoid repeats until every pet has had a
    /// turn.
    /// </summary>
    private List<int> m_listInt = new List<int>();

    private void Awake()
    {
        // Clearing first discards any inspector-assigned animators, so the list holds only those
        // found by AddAnimator.
        m_petAnimator.Clear();
        m_listInt.Clear();
        AddAnimator();
    }

    void AddAnimator()
    {
        string name = "zhuangshi3/GameObject (1)/Pet_{0}";
        for (int i = 1; i < 6; i++)
        {
            // Missing Pet_N children are skipped, so list position i is not guaranteed to be
            // Pet_(i+1).
            Transform trans = transform.Find(string.Format(name, i));
            if (trans != null)
            {
                Animator ai = trans.GetComponentInChildren<Animator>();
                if (ai != null)
                {
                    m_petAnimator.Add(ai);
                    // Speed 0 freezes the pet until RandomPlay sets its speed back to 1.
                    ai.speed = 0;
                }
            }
        }
    }

    private void SetPetStaticAction()
    {
        string name = "zhuangshi3/GameObject (1)/Pet_{0}";
        for (int i = 1; i < 6; i++)
        {
            Transform trans = transform.Find(string.Format(name, i));
            if (trans != null)
            {
                Animator ai = trans.GetComponentInChildren<Animator>();
                if (ai != null)
                    ai.speed = 0;
            }
        }
    }

    private void SetPetSelectAction()
    {
        string name = "GameObject (2)/Pet_{0} (1)";
        for (int i = 1; i < 6; i++)
        {
            Transform trans = transform.Find(string.Format(name, i));
            if (trans != null)
            {
                HowinLog.Log(trans.name);
                trans.gameObject.SetActive(true);
                Animator ai = trans.GetComponentInChildren<Animator>();
                if (ai != null)
                {
                    HowinLog.Log(ai.name);
                    m_petAnimator.Add(ai);
                }
                trans.gameObject.SetActive(false);
            }
        }
    }

    public void PlayPet1Action()
    {
        // Each PlayPetNAction returns quietly if fewer than N animators were found.
        if (m_petAnimator.Count < 1)
        {
            return;
        }
        HowinLog.Log("PlayPet1Action", m_petAnimator[0].name);
        // The item IDs 31 to 35 go to PlayAction, which subtracts Constant.PET_ID_FIX to get the
        // sound index.
        PlayAction(m_petAnimator[0],31);
    }

    public void PlayPet2Action()
    {
        if (m_petAnimator.Count < 2)
        {
            return;
        }
        HowinLog.Log("PlayPet2Action", m_petAnimator[1].name);
        PlayAction(m_petAnimator[1],32);
    }

    public void PlayPet3Action()
    {
        if (m_petAnimator.Count < 3)
        {
            return;
        }
        HowinLog.Log("PlayPet3Action", m_petAnimator[2].name);
        PlayAction(m_petAnimator[2],33);
    }

    public void PlayPet4Action()
    {
        if (m_petAnimator.Count < 4)
        {
            return;
        }
        HowinLog.Log("PlayPet4Action", m_petAnimator[3].name);
        PlayAction(m_petAnimator[3],34);
    }

    public void PlayPet5Action()
    {
        if (m_petAnimator.Count < 5)
        {
            return;
        }
        HowinLog.Log("PlayPet5Action", m_petAnimator[4].name);
        PlayAction(m_petAnimator[4],35);
    }

    void PlayAction(Animator ai,int itemID)
    {
        MusicManager.instance.PlaySelectPet(itemID - Constant.PET_ID_FIX);
        ai.SetTrigger("IsSelect");
        // The value 3 is used for on-demand selection, while RandomPlay sets 2.
        ai.SetInteger("selectId", 3);
    }

    void OnEnable()
    {
        // Cycling starts only when the PetUI panel exists and is active at the moment this object
        // is enabled.
        GameObject petUI = UIManager.instance.GetPanel("PetUI");
        if (petUI != null && petUI.activeSelf)
            RandomPlay();
    }

    void RandomPlay()
    {
        // Once every pet has played, all entries except the last index are dropped, so the pet
        // that just played is not picked again straight away. With a single pet all are dropped.
        if (m_listInt.Count == m_petAnimator.Count)
        {
            m_listInt.RemoveRange(0, m_listInt.Count > 1 ? m_listInt.Count - 1 : m_listInt.Count);
        }
        // The int overload of Random.Range excludes its upper bound, giving 0 to Count-1. Rerolls
        // continue until an unplayed index comes up. For example, with 3 pets played 2, 0, 1, the
        // list is trimmed to [1] and the next pick comes from 0 or 2.
        ind = Random.Range(0, m_petAnimator.Count);
        while (m_listInt.Exists(x => x == ind))
        {
            ind = Random.Range(0, m_petAnimator.Count);
        }
        m_listInt.Add(ind);
        for (int i = 0; i < m_petAnimator.Count; i++)
        {

            if (ind == i)
            {
                // Here the sound index is ind itself, not an item ID minus the offset as in
                // PlayAction.
                MusicManager.instance.PlaySelectPet(ind);
                m_petAnimator[i].speed = 1;
                m_petAnimator[i].SetTrigger("IsSelect");
                m_petAnimator[i].SetInteger("selectId", 2);
            }
            else
            {
                m_petAnimator[i].speed = 0;
            }
        }
        // The coroutine is started by name so that the string form of StopCoroutine can stop it.
        StartCoroutine("CheckAnimatorFinish");
    }

    IEnumerator CheckAnimatorFinish()
    {
        // This polls once per frame until layer 0's current state reaches normalizedTime 1,
        // meaning one full pass.
        while (m_petAnimator[ind].GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return null;
        }
        StopCoroutine("CheckAnimatorFinish");
        // Calling RandomPlay starts a fresh coroutine, which keeps the cycle going while the
        // object stays active.
        RandomPlay();
    }
}
