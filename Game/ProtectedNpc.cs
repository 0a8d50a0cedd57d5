/*
 * Tracks the health of an NPC the player must protect, writing maxHp to LEVEL_TARGET and current
 * hp to BASIC_SCORE; hp reaching zero calls PlayerControl's OnDead.
 */
using UnityEngine;

public class ProtectedNpc : MonoBehaviour
{
    public HPBarCtrl hpBar;

    int hp;
    int maxHp;
    int defend;

    public void Init(int hp, int defend)
    {
        this.hp = hp;
        maxHp = hp;
        this.defend = defend;
        GameDataManager.setVal(G_DataType.LEVEL_TARGET, maxHp);
        GameDataManager.setVal(G_DataType.BASIC_SCORE, hp);

        if (hpBar != null)
            hpBar.SetInitValue(hp, maxHp);
    }
    
    public void OnHurt(int damage)
    {
        // Hits are ignored after death or outside the Running state.
        if (hp > 0 && Master.GameState == GameState.Running)
        {
            // Damage minus defence is scaled by 0.95 to 1.05 and floored at 1; for example, damage
            // 20 and defend 5 give 14 or 15.
            int harm = Mathf.Max(1, (int)((damage - defend) * Random.Range(0.95f, 1.05f)));
            hp = Mathf.Max(0, hp - harm);
            GameDataManager.setVal(G_DataType.BASIC_SCORE, hp);
            if (hp == 0)
            {
                PlayerControl.Instance.OnDead();
            }

            if (hpBar != null)
                hpBar.SetValue(hp, maxHp);
        }
    }

    public void Resurrection()
    {
        hp = maxHp;
        GameDataManager.setVal(G_DataType.BASIC_SCORE, hp);

        if (hpBar != null)
            hpBar.SetInitValue(hp, maxHp);
    }
}
