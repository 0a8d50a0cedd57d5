using UnityEngine;

/// <summary>
/// What a skill needs of a target it acts on (EnemyBase; SkillHelper's extension methods drive
/// it): its animation, its object, its skill state and type, the transforms it is moved with, and
/// the calls that hurt it or lock it.
/// </summary>
public interface ISkill
{
    Animation IAnimation { get; }
    MonoBehaviour IMono { get; }
    SkillDataSelf IDataSelf { get; }
    SkillManage.TypeSkill IType { get; set; }
    Transform IParent { get; set; }
    Transform ITransformSkill { get; set; }

    SkillEnemyData GetSkillEnemyData(SkillManage.TypeSkill type);
    void ChangeSkillState();
    void ILostBlood();
    void ILostBloodFly(SkillEnemyDataFSM fsm);
    void ISetLock(bool isLock);
    void IResetHeight();
}
