using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bosses' rewards, read on first use from Resources/bossReward.txt (a BossRewardData in the
/// level data's text form): what the boss in each slot drops.
/// </summary>
public class BossSystem
{
    private const string c_fileName = "bossReward";

    private static BossSystem _instance;

    private BossRewardData m_reward;

    public static BossSystem instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BossSystem();
                TextAsset asset = Resources.Load<TextAsset>(c_fileName);
                _instance.m_reward = (BossRewardData)DataSerializer.Deserialize(asset.bytes, BossRewardFactory.Instance);
            }
            return _instance;
        }
    }

    /// <summary>
    /// The items the boss in slot bossIndex drops, each a copy holding the count dropped; none for
    /// a slot the table does not have.
    /// </summary>
    public List<Item> getRewardItem(int bossIndex)
    {
        List<Item> items = new List<Item>();
        if (bossIndex < m_reward.drops.Length)
        {
            foreach (BossDataDropItemVO drop in m_reward.drops[bossIndex].items)
                items.Add(ItemManager.instance.CloneItem(drop.itemId, drop.num));
        }
        return items;
    }
}
