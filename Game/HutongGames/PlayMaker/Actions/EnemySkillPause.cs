/*
 * On entering the state, records whether SkillManage's current skill is a game skill flagged to
 * pause enemies. On exit, unless the enemy is skill-locked, it calls the Enemy's SkillPause if a
 * pause was recorded and a current skill still exists. A missing SkillManage instance or no
 * current skill counts as no pause.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategoryAttribute("Enemy")]
    public class EnemySkillPause : FsmStateAction
    {
        private bool isPause;
        private Enemy enemy;

        public override void Awake()
        {
            enemy = Owner.GetComponent<Enemy>();
        }

		public override void OnEnter()
		{
			ResetPause();
		}

        private void ResetPause()
        {
            if (SkillManage.instance != null)
            {
                SkillBase skill = SkillManage.instance.getSkillBaseCurrent();
                if (skill == null) {
                    isPause = false;
                } else {
                    isPause = skill.m_isGame && skill.m_isPauseEnemy;
                }
            }
            else
            {
                isPause = false;
            }
        }

        public override void OnExit()
        {
            if (enemy.isLockSkill) return;
            
            if (isPause && SkillManage.instance != null && SkillManage.instance.getSkillBaseCurrent() != null)
            {
                enemy.SkillPause();
            }
        }
    }
}
