/*
 * Runs a per-type state machine that carries an ISkill target through approach, spin or shake,
 * fall and landing, and also holds small helpers for facing, random jitter, layer masks and pooled
 * objects. initSkill or setSkillType picks a TypeSkill and enters state 0; setSkillTypeState runs
 * the entry actions of a state and can chain straight into another; updateSkill, called each
 * frame, advances motion for the current state and calls setSkillTypeState when a transition is
 * due. All motion state lives in skill.IDataSelf (speeds, accelerations, start, target and final
 * points, timers), and per-type tuning comes from the SkillEnemyData subclass that
 * GetSkillEnemyData returns. Facing is the sign of localScale.z. Each branch of updateSkill
 * finishes by calling ChangeSkillState, either at once or at the end of its state sequence.
 */
using UnityEngine;
using System.Collections.Generic;



public static class SkillHelper
{
    /// <summary>
    /// 重置变换
    /// </summary>
    /// <param name="skill"></param>
    public static void ResetTransform(ISkill skill)
    {
        // Keeps the current y and z but puts x back to m_vec3PositionStart.x and clears rotation,
        // which undoes the sideways drift and tilt left by RotateAround. setSkillTypeState calls
        // it when a falling or ending state begins, so m_vec3PositionStart must already have been
        // recorded earlier in the same flow.
        Vector3 pos = skill.IMono.transform.position;
        pos.x = skill.IDataSelf.m_vec3PositionStart.x;
        skill.IMono.transform.position = pos;
        skill.IMono.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 朝向3d
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="vec3"></param>
    public static void LookAtVector3(Transform tf, Vector3 vec3)
    {
        // Facing lives in the sign of localScale.z. A target with smaller z makes it negative
        // (left); otherwise it becomes positive (right), so equal z counts as right. Only the sign
        // flips and the magnitude stays: scale.z 2 with a target behind in z becomes -2. The scale
        // is written back only when the sign actually changes.
        Vector3 pos;
        if (vec3.z < tf.position.z)
        {
            //朝左
            pos = tf.localScale;
            if (pos.z > 0)
            {
                //进行转换
                pos.z = -pos.z;
                tf.localScale = pos;
            }
        }
        else
        {
            //朝右
            pos = tf.localScale;
            if (pos.z < 0)
            {
                //进行转换
                pos.z = -pos.z;
                tf.localScale = pos;
            }
        }
    }

    public static bool isLeft(Transform tf)
    {
        // A negative localScale.z is the left-facing rule shared with LookAtVector3 and setLeft;
        // zero counts as right.
        return tf.localScale.z < 0;
    }

    public static void setLeft(Transform tf, bool isLeft)
    {
        // Same sign flip as LookAtVector3, but driven by an explicit flag. A scale.z of 0 stays 0
        // in both branches, so such a transform cannot be turned.
        Vector3 pos = tf.localScale;
        if (isLeft)
        {
            //朝左
            if (pos.z > 0)
            {
                //进行转换
                pos.z = -pos.z;
                tf.localScale = pos;
            }
        }
        else
        {
            //朝右
            if (pos.z < 0)
            {
                //进行转换
                pos.z = -pos.z;
                tf.localScale = pos;
            }
        }
    }

    /// <summary>
    /// 是否是朝左
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="vec3"></param>
    /// <returns></returns>
    public static bool isLeftByVec3(Transform tf, Vector3 vec3)
    {
        // True when the point lies at or beyond the transform in +z, which is the case
        // LookAtVector3 treats as facing right. setSkillTypeState uses it to turn the target
        // toward the point and to give the z drift the negated sign.
        return tf.position.z <= vec3.z;
    }

    /// <summary>
    /// 随机范围
    /// </summary>
    /// <returns></returns>
    public static float RandomRange()
    {
        // Multiplier that jitters configured values by up to 10 percent; a speed of 5 becomes
        // something between 4.5 and 5.5.
        return Random.Range(0.9f, 1.1f);
    }

    /// <summary>
    /// 随机范围
    /// </summary>
    /// <returns></returns>
    public static float RandomRangeMax()
    {
        // Wider jitter of up to 25 percent; a rotate speed of 360 degrees per second becomes 270
        // to 450.
        return Random.Range(0.75f, 1.25f);
    }

    /// <summary>
    /// 重置粒子
    /// </summary>
    /// <param name="obj"></param>
    public static void ResetParticleSystem(GameObject obj)
    {
    }
    
    /// <summary>
    /// 设置技能类型
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="type"></param>
    public static void setSkillType(this ISkill skill, SkillManage.TypeSkill type)
    {
        // Switching type resets the shared duration timer and restarts the sequence. The state
        // sits at -1 only until setSkillTypeState moves it to 0 and runs the new type's state-0
        // entry actions.
        skill.IType = type;
        skill.IDataSelf.m_FDurationTime = 0f;

        skill.IDataSelf.m_state = -1;
        setSkillTypeState(skill, 0);
    }

    /// <summary>
    /// 初始化技能0
    /// </summary>
    /// <param name="skill"></param>
    public static void initSkill(this ISkill skill)
    {
        // None has no entry actions in setSkillTypeState, and updateSkill returns at once for it.
        // So this clears the timer, sets the state to 0 and leaves the skill idle.
        setSkillType(skill, SkillManage.TypeSkill.None);
    }

    /// <summary>
    /// 设置技能类型的状态
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="state"></param>
    private static void setSkillTypeState(this ISkill skill, int state)
    {
        // The state is stored first, so a nested call made from inside a case (as 火龙卷 and 雷霆万钧 do)
        // overwrites it, and the outer case then only finishes its remaining lines. data is cast
        // with as, so a missing or mismatched data object shows up as a null reference at the
        // first field access rather than at the cast.
        skill.IDataSelf.m_state = state;
        SkillEnemyData data = skill.GetSkillEnemyData(skill.IType);
        switch (skill.IType)
        {
            case SkillManage.TypeSkill.龙卷风群:
                {
                    // 龙卷风群 states: 0 approaches m_vec3Position, 1 spins around it while rising, 2
                    // falls with a sideways z drift, and 3 has landed. updateSkill decides when
                    // each transition happens.
                    SkillEnemyDataLJFQ skillData = data as SkillEnemyDataLJFQ;
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // Faces the target point and records where the approach began;
                                // m_vec3PositionStart later supplies the x that ResetTransform
                                // restores.
                                skill.IAnimation.Stop();
                                LookAtVector3(skill.IMono.transform, skill.IDataSelf.m_vec3Position);
                                skill.IDataSelf.m_FmoveSpeed = skillData.m_moveSpeed;
                                skill.IDataSelf.m_vec3PositionStart = skill.IMono.transform.position;
                            }; break;
                        case 1:
                            {
                                // Speeds are randomized per target so that targets do not spin in
                                // step. One multiplier scales both the rotation speed and its
                                // acceleration, and another scales the rise speed and its
                                // acceleration. Example: m_rotateSpeed 360 and m_rotateSpeedAdd 90
                                // with a draw of 1.2 give 432 and 108.
                                skill.IAnimation.Play(skillData.m_animationName);
                                skill.IAnimation[skillData.m_animationName].speed = skillData.m_animationSpeed;
                                float speed = RandomRangeMax();
                                skill.IDataSelf.m_FrotateSpeed = speed * skillData.m_rotateSpeed;
                                skill.IDataSelf.m_FrotateSpeedAdd = speed * skillData.m_rotateSpeedAdd;
                                float speedUp = RandomRange();
                                skill.IDataSelf.m_FmoveSpeed = speedUp * skillData.m_rotateUpSpeed;
                                skill.IDataSelf.m_FmoveSpeedAdd = speedUp * skillData.m_rotateUpSpeedAdd;

                                // Height climbed is counted from zero. The cap is drawn separately
                                // with up to 25 percent jitter, so m_rotateHeight 2 gives a cap
                                // between 1.5 and 2.5.
                                skill.IDataSelf.m_FrotateHeight = 0f;
                                skill.IDataSelf.m_FrotateHeightMax = RandomRangeMax() * skillData.m_rotateHeight;

                                //绕转方向
                                float offsetZ = RandomRange() * skillData.m_rotateOffsetZ;
                                // The spin axis is mostly vertical with a z component. For
                                // m_rotateOffsetZ 0.2 and a draw of 1.0 the axis is (0, 0.8, 0.2).
                                skill.IDataSelf.m_vec3RotateDirection = new Vector3(0f, 1 - offsetZ, offsetZ);
                            }; break;
                        case 2:
                            {
                                // Animation speed goes back to 1 before the stop, so a later Play
                                // of the same clip does not inherit the spin speed. Vertical drop
                                // values come straight from config; the z drift is jittered and
                                // gets its sign from the facing test below.
                                skill.IAnimation[skillData.m_animationName].speed = 1f;
                                skill.IAnimation.Stop();
                                skill.IDataSelf.m_FdropSpeedY = skillData.m_dropSpeedY;
                                skill.IDataSelf.m_FdropSpeedYAdd = skillData.m_dropSpeedYAdd;
                                //判断敌人相对于玩家的朝向
                                float speed = RandomRangeMax();

                                // If the point is at or ahead of the target in z, the target turns
                                // right and gets negated z drift values; otherwise it turns left
                                // and keeps them positive. With m_dropSpeedZ 3 and a draw of 1.0,
                                // the first case gives m_FdropSpeedZ -3.
                                if (isLeftByVec3(skill.IMono.transform, skill.IDataSelf.m_vec3Position))
                                {
                                    setLeft(skill.IMono.transform, false);
                                    skill.IDataSelf.m_FdropSpeedZ = -speed * skillData.m_dropSpeedZ;
                                    skill.IDataSelf.m_FdropSpeedZAdd = -speed * skillData.m_dropSpeedZAdd;
                                }
                                else
                                {
                                    setLeft(skill.IMono.transform, true);
                                    skill.IDataSelf.m_FdropSpeedZ = speed * skillData.m_dropSpeedZ;
                                    skill.IDataSelf.m_FdropSpeedZAdd = speed * skillData.m_dropSpeedZAdd;
                                }
                                // Runs after the facing change: x returns to the approach start
                                // and the tilt from RotateAround is cleared before the fall
                                // begins.
                                ResetTransform(skill);
                            }; break;
                        case 3:
                            {
                                // No other entry work; the next updateSkill call sees state 3 and
                                // calls ChangeSkillState.
                                skill.IAnimation.Stop();
                            }; break;
                    }
                }
                break;
            case SkillManage.TypeSkill.火龙卷:
                {
                    // 火龙卷 uses the same four states as 龙卷风群. It also plays its clip while
                    // approaching, and updateSkill drops the target early once SkillManage.isType
                    // stops reporting this type.
                    SkillEnemyDataHLJ skillData = data as SkillEnemyDataHLJ;
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // A non-positive move speed means there is no approach. The start
                                // position is recorded here because the other branch is skipped,
                                // and state 1's entry runs right away within this same call.
                                if (skillData.m_moveSpeed <= 0f)
                                {
                                    skill.IDataSelf.m_vec3PositionStart = skill.IMono.transform.position;
                                    setSkillTypeState(skill, 1);
                                }
                                else
                                {
                                    // The clip starts during the approach at the configured speed.
                                    // State 1's entry leaves the clip speed alone, and state 2's
                                    // entry sets it back to 1.
                                    skill.IAnimation.Play(skillData.m_animationName);
                                    skill.IAnimation[skillData.m_animationName].speed = skillData.m_animationSpeed;
                                    LookAtVector3(skill.IMono.transform, skill.IDataSelf.m_vec3Position);
                                    skill.IDataSelf.m_FmoveSpeed = skillData.m_moveSpeed;
                                    skill.IDataSelf.m_vec3PositionStart = skill.IMono.transform.position;
                                }
                            }; break;
                        case 1:
                            {
                                // Same randomized spin speed, rise speed, height cap and axis as
                                // 龙卷风群 state 1.
                                float speed = RandomRangeMax();
                                skill.IDataSelf.m_FrotateSpeed = speed * skillData.m_rotateSpeed;
                                skill.IDataSelf.m_FrotateSpeedAdd = speed * skillData.m_rotateSpeedAdd;
                                float speedUp = RandomRange();
                                skill.IDataSelf.m_FmoveSpeed = speedUp * skillData.m_rotateUpSpeed;
                                skill.IDataSelf.m_FmoveSpeedAdd = speedUp * skillData.m_rotateUpSpeedAdd;

                                skill.IDataSelf.m_FrotateHeight = 0f;
                                skill.IDataSelf.m_FrotateHeightMax = RandomRangeMax() * skillData.m_rotateHeight;

                                //绕转方向
                                float offsetZ = RandomRange() * skillData.m_rotateOffsetZ;
                                skill.IDataSelf.m_vec3RotateDirection = new Vector3(0f, 1 - offsetZ, offsetZ);
                            }; break;
                        case 2:
                            {
                                // Same fall setup as 龙卷风群: the clip speed is reset, the target
                                // turns toward the point, the z drift is signed, then x and
                                // rotation are restored.
                                skill.IAnimation[skillData.m_animationName].speed = 1f;
                                skill.IAnimation.Stop();
                                skill.IDataSelf.m_FdropSpeedY = skillData.m_dropSpeedY;
                                skill.IDataSelf.m_FdropSpeedYAdd = skillData.m_dropSpeedYAdd;
                                //判断敌人相对于玩家的朝向
                                float speed = RandomRangeMax();
                                if (isLeftByVec3(skill.IMono.transform, skill.IDataSelf.m_vec3Position))
                                {
                                    setLeft(skill.IMono.transform, false);
                                    skill.IDataSelf.m_FdropSpeedZ = -speed * skillData.m_dropSpeedZ;
                                    skill.IDataSelf.m_FdropSpeedZAdd = -speed * skillData.m_dropSpeedZAdd;
                                }
                                else
                                {
                                    setLeft(skill.IMono.transform, true);
                                    skill.IDataSelf.m_FdropSpeedZ = speed * skillData.m_dropSpeedZ;
                                    skill.IDataSelf.m_FdropSpeedZAdd = speed * skillData.m_dropSpeedZAdd;
                                }
                                ResetTransform(skill);
                            }; break;
                        case 3:
                            {
                                skill.IAnimation.Stop();
                            }; break;
                    }                
                }
                break;
            case SkillManage.TypeSkill.飓风:
                {
                    // 飓风 states: 0 spins around a point above the target while sliding along z
                    // toward a screen edge, 1 is free fall, and 2 has landed. Entering state 0
                    // calls ILostBlood once.
                    SkillEnemyDataJF skillData = data as SkillEnemyDataJF;
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                //击飞
                                skill.ILostBlood();
                                skill.IAnimation.Stop();
                                skill.IDataSelf.m_FDurationTime = 0;

                                // The spin centre sits m_centerHeight straight above the target,
                                // and the target is moved m_radiusY away from it along the line to
                                // its old position. Example: y 0, m_centerHeight 3 and m_radiusY 2
                                // put the centre at y 3 and the target at y 1, directly below it.
                                Vector3 posCenter = skill.IMono.transform.position;
                                posCenter.y = skill.IMono.transform.position.y + skillData.m_centerHeight;
                                Vector3 dif = skill.IMono.transform.position - posCenter;
                                // If m_centerHeight is 0 the difference is zero, normalized stays
                                // zero, and the target is placed on the centre itself.
                                dif = dif.normalized * skillData.m_radiusY;

                                // The position before the move is kept so that ResetTransform can
                                // restore its x after the spin.
                                skill.IDataSelf.m_vec3PositionStart = skill.IMono.transform.position;
                                skill.IMono.transform.position = posCenter + dif;
                                // The spin runs about world z through the centre stored in
                                // m_vec3Position, which updateSkill reads every frame.
                                skill.IDataSelf.m_vec3RotateDirection = new Vector3(0f, 0f, 1f);
                                skill.IDataSelf.m_vec3Position = posCenter;
                                //以相机x轴的左右两端的x轴为最大值
                                Vector3 cvec3 = CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position);
                                Vector3 vec3Left = CameraFollow.Instance.cam[0].ScreenToWorldPoint(new Vector3(0f, cvec3.y, cvec3.z));
                                Vector3 vec3Right = CameraFollow.Instance.cam[0].ScreenToWorldPoint(new Vector3(Screen.width, cvec3.y, cvec3.z));
                                float speed = RandomRange();
                                skill.IDataSelf.m_FrotateSpeed = speed * skillData.m_rotateSpeed;
                                // Rotation speed and its acceleration share one jitter of up to 10
                                // percent.
                                skill.IDataSelf.m_FrotateSpeedAdd = speed * skillData.m_rotateSpeedAdd;
                                //设置面向    
                                if (isLeft(PlayerControl.Instance.trans))
                                {
                                    // The slide follows the player's facing. A left-facing player
                                    // picks the left edge and negative speed and acceleration;
                                    // otherwise the right edge and positive ones are used.
                                    // Magnitudes come from m_moveZ and m_moveZAdd.
                                    skill.IDataSelf.m_vec3PositionFinal = vec3Left;
                                    //飓风在最左边
                                    float speedDir = -RandomRange();
                                    skill.IDataSelf.m_FmoveSpeed = speedDir * skillData.m_moveZ;
                                    skill.IDataSelf.m_FmoveSpeedAdd = speedDir * skillData.m_moveZAdd;
                                }
                                else
                                {
                                    skill.IDataSelf.m_vec3PositionFinal = vec3Right;
                                    //飓风在最右边
                                    float speedDir = RandomRange();
                                    skill.IDataSelf.m_FmoveSpeed = speedDir * skillData.m_moveZ;
                                    skill.IDataSelf.m_FmoveSpeedAdd = speedDir * skillData.m_moveZAdd;
                                }
                            }
                            break;
                        case 1:
                            {
                                // Clears local rotation and sets the jittered fall speed and
                                // acceleration. ResetTransform then restores x from the position
                                // saved at launch and clears world rotation.
                                skill.IMono.transform.localRotation = Quaternion.identity;

                                float speed = RandomRange();
                                skill.IDataSelf.m_FdropSpeedY = speed * skillData.m_dropSpeed;
                                skill.IDataSelf.m_FdropSpeedYAdd = speed * skillData.m_dropSpeedAdd;
                                ResetTransform(skill);
                            }
                            break;
                        // No entry work; the next updateSkill call hands over through
                        // ChangeSkillState.
                        case 2:
                            break;
                    }
                }
                break;
            case SkillManage.TypeSkill.雷霆万钧:
                {
                    // 雷霆万钧 states: 0 shakes in place, 1 falls back to the ground if the shake
                    // moved the target, and 2 is done.
                    SkillEnemyDataLTWJ skillData = data as SkillEnemyDataLTWJ;

                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // m_vec3Position keeps the rest position. The shake box starts
                                // m_shakeZ behind it in z and spans twice each shake amount, so
                                // the target can land anywhere within plus or minus m_shakeZ in z
                                // and up to 2 m_shakeY above rest.
                                skill.IDataSelf.m_vec3Position = skill.IMono.transform.position;
                                //前后抖动
                                skill.IDataSelf.m_vec3PositionStart = skill.IMono.transform.position + new Vector3(0f, 0f, -skillData.m_shakeZ);
                                skill.IDataSelf.m_vec3Rect = new Vector3(0f, 2f * skillData.m_shakeY, 2f * skillData.m_shakeZ);
                                skill.IDataSelf.m_FDurationTime = 0f;
                                // m_Fdela accumulates the time between shake jumps.
                                skill.IDataSelf.m_Fdela = 0f;
                                skill.IAnimation.Play(skillData.m_animationName);
                                skill.IAnimation[skillData.m_animationName].speed = skillData.m_animationSpeed;
                                skill.ILostBlood();
                            }; break;
                        case 1:
                            {
                                // Vector3 equality in Unity is approximate, so this holds only if
                                // no shake jump happened. After any jump, y is at least 0.001
                                // above rest, the test fails, and the fall is set up.
                                if (skill.IDataSelf.m_vec3Position == skill.IMono.transform.position)
                                {
                                    // State 2 has no entry work; ResetTransform below still runs
                                    // after it.
                                    setSkillTypeState(skill, 2);
                                }
                                else
                                {
                                    // Replays the clip at normal speed if it has finished, so it
                                    // keeps playing through the fall.
                                    if (!skill.IAnimation.isPlaying)
                                    {
                                        skill.IAnimation[skillData.m_animationName].speed = 1f;
                                        skill.IAnimation.Play(skillData.m_animationName);
                                    }
                                    float speed = RandomRange();
                                    skill.IDataSelf.m_FdropSpeedY = speed * skillData.m_shakeDropSpeed;
                                    skill.IDataSelf.m_FdropSpeedYAdd = speed * skillData.m_shakeDropSpeedAdd;
                                }
                                ResetTransform(skill);
                            }; break;
                        case 2:
                            {

                            }; break;
                    }                
                }
                break;
            case SkillManage.TypeSkill.龙卷风:
                {
                    // 龙卷风 states: 0 orbits ITransformSkill and closes in on it while following its
                    // movement, and 1 releases the target and drops it to the ground.
                    SkillEnemyDataLJF skillData=data as SkillEnemyDataLJF;

                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // IParent doubles as an initialized flag. The first entry caches
                                // the current parent and sets up the orbit; re-entering state 0
                                // while it is still set does nothing, and state 1 clears it.
                                if (skill.IParent == null)
                                {
                                    skill.IParent = skill.IMono.transform.parent;
                                    skill.IDataSelf.m_vec3PositionStart = skill.IMono.transform.position;
                                    skill.ILostBlood();
                                    float speed = RandomRange();
                                    skill.IDataSelf.m_FrotateSpeed = skillData.m_Frotate * speed;
                                    skill.IDataSelf.m_FrotateSpeedAdd = skillData.m_FrotateAdd * speed;
                                    skill.IDataSelf.m_FmoveSpeed = skillData.m_FspeedMove * speed;
                                    skill.IDataSelf.m_FmoveSpeedAdd = skillData.m_FspeedMoveAdd * speed;
                                    // The orbit radius is the current distance to ITransformSkill,
                                    // capped by the jittered configured radius. Distance 4 and
                                    // m_Fradius 3 with a draw of 1.0 give 3.
                                    Vector3 posMesh = skill.IMono.transform.position - skill.ITransformSkill.position;
                                    float vec3Length = posMesh.magnitude;
                                    skill.IDataSelf.m_Fradius = Mathf.Min(vec3Length, RandomRange() * skillData.m_Fradius);
                                    skill.IDataSelf.m_vec3RotateDirection = Vector3.up;
                                    skill.IAnimation.Stop();
                                    // m_vec3PositionLast holds ITransformSkill's position so that
                                    // updateSkill can carry the target by its per-frame movement.
                                    skill.IDataSelf.m_vec3PositionLast = skill.ITransformSkill.position;
                                }
                            }
                            break;
                        case 1:
                            {
                                // Restores the cached parent, keeping the world position (the
                                // SetParent default). IParent is cleared so that a later state 0
                                // entry sets up again.
                                skill.IMono.transform.SetParent(skill.IParent);
                                skill.IParent = null;
                                ResetTransform(skill);
                                RaycastHit info;
                                // With length 1 the ray reaches 1.1 below the target, so it snaps
                                // down onto ground that close; otherwise it stays where it was
                                // released.
                                if (isGround(skill, out info,1f))
                                {
                                    skill.IMono.transform.position=info.point;
                                }
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 是否处于地面
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    public static bool isGround(ISkill skill, out RaycastHit hitInfo,float length)
    {         
        // Casts from one unit above the target straight down over 1.1 + length, hitting only the
        // Ground layer, so it finds ground up to 0.1 + length below the current position. Callers
        // pass this frame's fall distance: 0.2 reaches 0.3 below. A hit also calls IResetHeight.
        // hitInfo only has meaning when the result is true.
        bool result = Physics.Raycast(skill.IMono.transform.position + Vector3.up, Vector3.down, out hitInfo, 1.1f+length, 1 << LayerMask.NameToLayer("Ground"));
        if (result)
        {
            skill.IResetHeight();
        }
        return result;
    }

    /// <summary>
    /// 更新技能
    /// </summary>
    /// <param name="skill"></param>
    public static void updateSkill(this ISkill skill)
    {
        // Per-frame step; None returns before any data lookup. Motion moves by dt*v + dt*dt*a/2
        // and then sets v += dt*a, which is the exact constant-acceleration step. Example: v 2, a
        // 4 and dt 0.5 move 1.5 and leave v at 4.
        if (skill.IType == SkillManage.TypeSkill.None) return;
        SkillEnemyData data = skill.GetSkillEnemyData(skill.IType);
        switch (skill.IType)
        {
            case SkillManage.TypeSkill.龙卷风群:
                {
                    // For this type the timer runs in every state, so time spent approaching
                    // counts against m_duration for the spin as well.
                    skill.IDataSelf.m_FDurationTime += Time.deltaTime;
                    SkillEnemyDataLJFQ skillData = data as SkillEnemyDataLJFQ;
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                float dis;
                                // Closeness is tested before moving, so arriving at the point
                                // switches to state 1 on the following frame.
                                if (skill.isClosePosition(out dis))
                                {
                                    setSkillTypeState(skill, 1);
                                }
                                else
                                {
                                    Vector3 vec3 = (skill.IDataSelf.m_vec3Position - skill.IMono.transform.position).normalized;
                                    // The step is clamped so the target lands on the point instead
                                    // of passing it. Distance 0.3, speed 5 and dt 0.1 give a step
                                    // of 0.5, which snaps to the point.
                                    vec3 *= skill.IDataSelf.m_FmoveSpeed * Time.deltaTime;
                                    if (vec3.magnitude >= dis)
                                    {
                                        skill.IMono.transform.position = skill.IDataSelf.m_vec3Position;
                                    }
                                    else
                                    {
                                        skill.IMono.transform.position += vec3;
                                    }
                                    // If m_duration runs out before arrival, the spin is skipped
                                    // and the target falls from where it is.
                                    if (skill.IDataSelf.m_FDurationTime >= skillData.m_duration)
                                    {
                                        setSkillTypeState(skill, 2);
                                    }
                                }
                            }; break;
                        case 1:
                            {
                                // Each time the clip is found stopped it is replayed and
                                // ILostBlood runs again, so ILostBlood repeats once per finished
                                // play while spinning.
                                if (!skill.IAnimation.isPlaying)
                                {
                                    skill.IAnimation.Play(skillData.m_animationName);
                                    skill.ILostBlood();
                                }
                                // RotateAround takes degrees, so m_FrotateSpeed is in degrees per
                                // second and grows by m_FrotateSpeedAdd each second.
                                skill.IMono.transform.RotateAround(skill.IDataSelf.m_vec3Position, skill.IDataSelf.m_vec3RotateDirection,
                                    Time.deltaTime*skill.IDataSelf.m_FrotateSpeed + Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FrotateSpeedAdd * 0.5f );
                                skill.IDataSelf.m_FrotateSpeed += skill.IDataSelf.m_FrotateSpeedAdd * Time.deltaTime;

                                // The height counter uses only dt*speed while the position also
                                // gets the acceleration term, and the check comes before the step,
                                // so the last rise can pass the cap by up to one frame's step.
                                if (skill.IDataSelf.m_FrotateHeight < skill.IDataSelf.m_FrotateHeightMax)
                                {
                                    skill.IDataSelf.m_FrotateHeight += Time.deltaTime * skill.IDataSelf.m_FmoveSpeed;
                                    skill.IMono.transform.position += Vector3.up * (Time.deltaTime*skill.IDataSelf.m_FmoveSpeed + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd);
                                    skill.IDataSelf.m_FmoveSpeed += Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd;
                                }
                                if (skill.IDataSelf.m_FDurationTime >= skillData.m_duration)
                                {
                                    setSkillTypeState(skill, 2);
                                }
                            }; break;
                        // The vertical fall reads skillData.m_dropSpeedYAdd directly; this is the
                        // same value that state 2's entry copied into IDataSelf.m_FdropSpeedYAdd.
                        case 2:
                            {
                                //下坠
                                Vector3 vec3 = Vector3.down * (Time.deltaTime * skill.IDataSelf.m_FdropSpeedY + Time.deltaTime * Time.deltaTime * 0.5f * skillData.m_dropSpeedYAdd);
                                //碰撞到地面
                                RaycastHit info;
                                // Checks for ground within this frame's fall. On a hit the target
                                // lands on the hit point plus the frame's z drift and enters state
                                // 3, so it never passes below the ground.
                                if (isGround(skill, out info, vec3.magnitude))
                                {
                                    skill.IMono.transform.position = info.point +
                                         Vector3.forward * (Time.deltaTime * skill.IDataSelf.m_FdropSpeedZ - Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FdropSpeedZAdd / 2f);
                                    setSkillTypeState(skill, 3);
                                }
                                else
                                {
                                    vec3 = vec3 + Vector3.forward *
                                       (Time.deltaTime * skill.IDataSelf.m_FdropSpeedZ - Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FdropSpeedZAdd / 2f);
                                    skill.IMono.transform.position += vec3;
                                    skill.IDataSelf.m_FdropSpeedY += Time.deltaTime * skillData.m_dropSpeedYAdd;


                                    // Z drift slows by m_FdropSpeedZAdd, and both values are
                                    // zeroed once the speed crosses zero, so the drift stops
                                    // instead of reversing. Example: speed 2, accel 10 and dt 0.3
                                    // give -1; the sign changed, so both become 0.
                                    bool before = skill.IDataSelf.m_FdropSpeedZ > 0f;
                                    skill.IDataSelf.m_FdropSpeedZ -= Time.deltaTime * skill.IDataSelf.m_FdropSpeedZAdd;
                                    bool end = skill.IDataSelf.m_FdropSpeedZ > 0f;
                                    if ((before != end))
                                    {
                                        //加速度消失
                                        skill.IDataSelf.m_FdropSpeedZ = 0f;
                                        skill.IDataSelf.m_FdropSpeedZAdd = 0f;
                                    }
                                }
                            }; break;
                        case 3:
                            {
                                // Runs on the first frame after landing.
                                skill.ChangeSkillState();
                            }; break;
                    }
                }
                break;
            case SkillManage.TypeSkill.火龙卷:
                {
                    SkillEnemyDataHLJ skillData = data as SkillEnemyDataHLJ;
                    // As for 龙卷风群, the timer runs in every state.
                    skill.IDataSelf.m_FDurationTime += Time.deltaTime;
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // When SkillManage.isType reports false for 火龙卷, the target drops
                                // at once from state 0 or 1.
                                if (!SkillManage.isType(SkillManage.TypeSkill.火龙卷))
                                {
                                    setSkillTypeState(skill, 2);
                                }
                                else
                                {
                                    // ILostBlood runs each time the stopped clip is restarted,
                                    // both while approaching and while spinning.
                                    if (!skill.IAnimation.isPlaying)
                                    {
                                        skill.IAnimation.Play(skillData.m_animationName);
                                        skill.ILostBlood();
                                    }
                                    float dis;
                                    if (skill.isClosePosition(out dis))
                                    {
                                        setSkillTypeState(skill, 1);
                                    }
                                    else
                                    {
                                        Vector3 vec3 = (skill.IDataSelf.m_vec3Position - skill.IMono.transform.position).normalized;
                                        vec3 *= skill.IDataSelf.m_FmoveSpeed * Time.deltaTime;
                                        if (vec3.magnitude >= dis)
                                        {
                                            skill.IMono.transform.position = skill.IDataSelf.m_vec3Position;
                                        }
                                        else
                                        {
                                            skill.IMono.transform.position += vec3;
                                        }
                                        if (skill.IDataSelf.m_FDurationTime >= skillData.m_duration)
                                        {
                                            setSkillTypeState(skill, 2);
                                        }
                                    }
                                }
                            }; break;
                        case 1:
                            {
                                if (!SkillManage.isType(SkillManage.TypeSkill.火龙卷))
                                {
                                    setSkillTypeState(skill, 2);
                                }
                                else
                                {
                                    if (!skill.IAnimation.isPlaying)
                                    {
                                        skill.IAnimation.Play(skillData.m_animationName);
                                        skill.ILostBlood();
                                    }
                                    skill.IMono.transform.RotateAround(skill.IDataSelf.m_vec3Position, skill.IDataSelf.m_vec3RotateDirection,
                                        Time.deltaTime*skill.IDataSelf.m_FrotateSpeed + Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FrotateSpeedAdd * 0.5f );
                                    skill.IDataSelf.m_FrotateSpeed += skill.IDataSelf.m_FrotateSpeedAdd * Time.deltaTime;

                                    if (skill.IDataSelf.m_FrotateHeight < skill.IDataSelf.m_FrotateHeightMax)
                                    {
                                        skill.IDataSelf.m_FrotateHeight += Time.deltaTime * skill.IDataSelf.m_FmoveSpeed;
                                        skill.IMono.transform.position += Vector3.up *
                                            (Time.deltaTime * skill.IDataSelf.m_FmoveSpeed + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd);
                                        skill.IDataSelf.m_FmoveSpeed += Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd;
                                    }
                                    if (skill.IDataSelf.m_FDurationTime >= skillData.m_duration)
                                    {
                                        setSkillTypeState(skill, 2);
                                    }
                                }
                            }; break;
                        // Fall, landing and z drift damping work exactly as in 龙卷风群 state 2.
                        case 2:
                            {
                                //下坠
                                Vector3 vec3 = Vector3.down * (Time.deltaTime * skill.IDataSelf.m_FdropSpeedY + Time.deltaTime * Time.deltaTime * 0.5f * skillData.m_dropSpeedYAdd);
                                //碰撞到地面
                                RaycastHit info;
                                if (isGround(skill, out info, vec3.magnitude))
                                {
                                    skill.IMono.transform.position = info.point +
                                        Vector3.forward * (Time.deltaTime * skill.IDataSelf.m_FdropSpeedZ - Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FdropSpeedZAdd / 2f);
                                    setSkillTypeState(skill, 3);
                                }
                                else
                                {
                                    skill.IMono.transform.position += vec3 + Vector3.forward *
                                       (Time.deltaTime * skill.IDataSelf.m_FdropSpeedZ - Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FdropSpeedZAdd / 2f);
                                    skill.IDataSelf.m_FdropSpeedY += Time.deltaTime * skillData.m_dropSpeedYAdd;


                                    bool before = skill.IDataSelf.m_FdropSpeedZ > 0f;
                                    skill.IDataSelf.m_FdropSpeedZ -= Time.deltaTime * skill.IDataSelf.m_FdropSpeedZAdd;
                                    bool end = skill.IDataSelf.m_FdropSpeedZ > 0f;
                                    if ((before != end))
                                    {
                                        //加速度消失
                                        skill.IDataSelf.m_FdropSpeedZ = 0f;
                                        skill.IDataSelf.m_FdropSpeedZAdd = 0f;
                                    }
                                }
                            }; break;
                        case 3:
                            {
                                skill.ChangeSkillState();
                            }; break;
                    }

                }
                break;
            case SkillManage.TypeSkill.雷霆万钧:
                {
                    SkillEnemyDataLTWJ skillData = data as SkillEnemyDataLTWJ;
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // This type advances its timer only while shaking.
                                skill.IDataSelf.m_FDurationTime += Time.deltaTime;
                                skill.IDataSelf.m_Fdela += Time.deltaTime;
                                // At most one jump happens per frame, every m_shakeEnemyDela
                                // seconds, and the remainder is kept: an interval of 0.05 with
                                // 0.07 accumulated leaves 0.02.
                                if (skill.IDataSelf.m_Fdela >= skillData.m_shakeEnemyDela)
                                {                                    
                                    skill.IDataSelf.m_Fdela -= skillData.m_shakeEnemyDela;       
                                    // Each jump picks a fresh point in the box set up on entry: z
                                    // from rest minus m_shakeZ to rest plus m_shakeZ, and y from
                                    // 0.001 to 0.001 + 2 m_shakeY above rest.
                                    skill.IMono.transform.position = skill.IDataSelf.m_vec3PositionStart + new Vector3(0f, 0.001f+Random.Range(0f, 1f) * skill.IDataSelf.m_vec3Rect.y, Random.Range(0f, 1f) * skill.IDataSelf.m_vec3Rect.z);
                                }
                                // After m_duration, state 1's entry either ends the skill at once
                                // or sets up the fall; the animation check below still runs this
                                // frame.
                                if (skill.IDataSelf.m_FDurationTime >= skillData.m_duration)
                                {
                                    setSkillTypeState(skill, 1);
                                }
                                if (!skill.IAnimation.isPlaying)
                                {
                                    skill.IAnimation.Play(skillData.m_animationName);
                                    skill.ILostBlood();
                                }
                            }; break;
                        case 1:
                            {
                                if (!skill.IAnimation.isPlaying)
                                {
                                    skill.IAnimation.Play(skillData.m_animationName);
                                    skill.ILostBlood();
                                }
                                //下坠
                                Vector3 vec3 = Vector3.down * (Time.deltaTime * skill.IDataSelf.m_FdropSpeedY + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FdropSpeedYAdd);
                                //碰撞到地面
                                RaycastHit info;
                                // Ground within this frame's fall ends the drop exactly at the hit
                                // point.
                                if (isGround(skill, out info, vec3.magnitude))
                                {
                                    skill.IMono.transform.position = info.point;
                                    setSkillTypeState(skill, 2);
                                }
                                else
                                {
                                    skill.IMono.transform.position +=vec3;
                                    skill.IDataSelf.m_FdropSpeedY += Time.deltaTime * skill.IDataSelf.m_FdropSpeedYAdd;
                                }
                            }; break;
                        case 2:
                            {
                                // Only an Enemy gets its max height from m_maxHeight; other ISkill
                                // implementations go straight to ChangeSkillState.
                                Enemy enemy = skill as Enemy;
                                if (enemy != null)
                                {
                                    enemy.SetSkillMaxHeight(skillData.m_maxHeight);
                                }
                                skill.ChangeSkillState();
                            }; break;
                    }
                }                
                break;
            case SkillManage.TypeSkill.飓风:
                {
                    // This case reads data only through the base SkillEnemyData, for m_duration.
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                skill.IDataSelf.m_FDurationTime += Time.deltaTime;
                                // The target spins around the fixed centre about world z, then
                                // slides along z with the signed speed set on entry.
                                skill.IMono.transform.RotateAround(skill.IDataSelf.m_vec3Position, skill.IDataSelf.m_vec3RotateDirection,
                                      Time.deltaTime * skill.IDataSelf.m_FrotateSpeed + Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FrotateSpeedAdd * 0.5f );
                                skill.IDataSelf.m_FrotateSpeed += skill.IDataSelf.m_FrotateSpeedAdd * Time.deltaTime;

                                skill.IMono.transform.position += Vector3.forward * (Time.deltaTime * skill.IDataSelf.m_FmoveSpeed + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd);
                                skill.IDataSelf.m_FmoveSpeed += Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd;
                                Vector3 vec3Pos = skill.IMono.transform.position;
                                // Which direction counts as reaching the edge depends on whether
                                // the edge's z lies above or below the centre's z. On reaching it,
                                // z is clamped to the edge and the fall begins.
                                if (skill.IDataSelf.m_vec3PositionFinal.z > skill.IDataSelf.m_vec3Position.z)
                                {
                                    if (vec3Pos.z >= skill.IDataSelf.m_vec3PositionFinal.z)
                                    {
                                        vec3Pos.z = skill.IDataSelf.m_vec3PositionFinal.z;
                                        skill.IMono.transform.position = vec3Pos;
                                        setSkillTypeState(skill, 1);
                                    }
                                }
                                else
                                {
                                    if (vec3Pos.z <= skill.IDataSelf.m_vec3PositionFinal.z)
                                    {
                                        vec3Pos.z = skill.IDataSelf.m_vec3PositionFinal.z;
                                        skill.IMono.transform.position = vec3Pos;
                                        setSkillTypeState(skill, 1);
                                    }
                                }
                                // m_duration also ends the slide. If the edge was reached in the
                                // same frame, state 1's entry runs twice and draws its jittered
                                // fall speed again.
                                if (skill.IDataSelf.m_FDurationTime >= data.m_duration)
                                {
                                    setSkillTypeState(skill, 1);
                                }
                            }
                            break;
                        case 1:
                            {
                                //受到击飞  自由落地
                                Vector3 vec3 = Vector3.down * (Time.deltaTime * skill.IDataSelf.m_FdropSpeedY + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FdropSpeedYAdd);
                                // Free fall with the speed and acceleration from state 1's entry,
                                // until ground lies within this frame's step.
                                RaycastHit info;
                                if (isGround(skill, out info, vec3.magnitude))
                                {
                                    skill.IMono.transform.position = info.point ;
                                    setSkillTypeState(skill, 2);
                                }
                                else
                                {
                                    skill.IMono.transform.position += vec3;
                                    skill.IDataSelf.m_FdropSpeedY += Time.deltaTime * skill.IDataSelf.m_FdropSpeedYAdd;
                                }
                            }
                            break;
                        case 2:
                            {
                                skill.ChangeSkillState();
                            }
                            break;
                    }
                }
                break;
            case SkillManage.TypeSkill.激光炮:
            case SkillManage.TypeSkill.大海无量:
            case SkillManage.TypeSkill.雪饮刀:
            case SkillManage.TypeSkill.元气弹:
            case SkillManage.TypeSkill.毒弹:
            case SkillManage.TypeSkill.陨石天降:
            case SkillManage.TypeSkill.电光一闪:
            case SkillManage.TypeSkill.龙卷风移动:
            case SkillManage.TypeSkill.未命名技能:
                {
                    // These types finish in one frame: lock, call ILostBloodFly with data cast
                    // directly to SkillEnemyDataFSM (a different non-null type throws
                    // InvalidCastException), hand over, then unlock. ChangeSkillState runs while
                    // the lock is held.
                    skill.ISetLock(true);
                    skill.ILostBloodFly((SkillEnemyDataFSM)data);
                    skill.ChangeSkillState();
                    skill.ISetLock(false);
                }
                break;
            case SkillManage.TypeSkill.龙卷风:
                {
                    switch (skill.IDataSelf.m_state)
                    {
                        case 0:
                            {
                                // The orbit lasts while ITransformSkill exists and is active; once
                                // it is gone or inactive, state 1 releases the target.
                                if (skill.ITransformSkill != null && skill.ITransformSkill.gameObject.activeSelf)
                                {
                                    //移动
                                    Vector3 vec3 = skill.ITransformSkill.position - skill.IDataSelf.m_vec3PositionLast;
                                    // First carries the target by ITransformSkill's movement since
                                    // the last frame, so the orbit follows a moving centre.
                                    skill.IMono.transform.position += vec3;
                                    skill.IDataSelf.m_vec3PositionLast = skill.ITransformSkill.position;
                                    // Then rotates the target about world up through the centre,
                                    // in degrees.
                                    skill.IMono.transform.RotateAround(skill.ITransformSkill.position, skill.IDataSelf.m_vec3RotateDirection,
                                        Time.deltaTime*skill.IDataSelf.m_FrotateSpeed + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FrotateSpeedAdd );
                                    skill.IDataSelf.m_FrotateSpeed += skill.IDataSelf.m_FrotateSpeedAdd * Time.deltaTime;
                                    Vector3 dir=skill.ITransformSkill.position-skill.IMono.transform.position;
                                    // Finally pulls the target toward the centre by the
                                    // accelerated step. The dot product is positive only while the
                                    // stepped point is still on the near side, so a step that
                                    // would pass the centre is dropped and the speed does not
                                    // grow. Example: 0.5 from the centre with a step of 0.8
                                    // overshoots, the dot is negative, and the target stays put.
                                    Vector3 movePos = skill.IMono.transform.position + dir.normalized * (skill.IDataSelf.m_FmoveSpeed * Time.deltaTime + 0.5f * Time.deltaTime * Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd);
                                    if (Vector3.Dot(dir, skill.ITransformSkill.position - movePos) > 0)
                                    {
                                        skill.IDataSelf.m_FmoveSpeed += Time.deltaTime * skill.IDataSelf.m_FmoveSpeedAdd;
                                        skill.IMono.transform.position = movePos;
                                    }
                                }
                                else
                                {
                                    setSkillTypeState(skill, 1);
                                }
                            }break;
                        case 1:
                            {
                                // State 1's entry has already restored the parent and grounded the
                                // target.
                                skill.ChangeSkillState();
                            }break;
                    } 
                }
                break;
            default:
                {
                    // Any other type: lock, call ILostBlood, call ChangeSkillState, and unlock,
                    // all within one call.
                    skill.ISetLock(true);
                    skill.ILostBlood();
                    skill.ChangeSkillState();
                    skill.ISetLock(false);
                }
                break;
        }
    }

    /// <summary>
    /// 是否是距离  距离的数值
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="dis"></param>
    /// <returns></returns>
    private static bool isClosePosition(this ISkill skill, out float dis)
    {
        // dis is always set, even when the result is false, so callers reuse it to clamp the
        // approach step. Equal distance counts as close.
        dis = Vector3.Distance(skill.IMono.transform.position, skill.IDataSelf.m_vec3Position);
        return skill.IDataSelf.m_FskillRange >= dis;
    }

    /// <summary>
    /// 随机范围，不能重复
    /// </summary>
    /// <param name="minValue"></param>
    /// <param name="maxValue"></param>
    /// <returns></returns>
    public static int[] RandomRange(int minValue, int maxValue)
    {
        // Returns every integer from minValue up to but not including maxValue exactly once, in
        // random order; (3, 6) could give [5, 3, 4]. Equal bounds give an empty array. A maxValue
        // below minValue makes the array size negative, and the allocation throws.
        int num = maxValue - minValue;
        List<int> array = new List<int>();

        for (int i = 0; i < num; i++)
        {
            array.Add(minValue + i);
        }

        // Each pass takes a random element out of the remaining pool and writes it to the next
        // slot, so index ends equal to num.
        int[] result = new int[num];

        //填充位置
        int index = 0;

        //随机获得的索引值
        int nextIndex = 0;


        // Unity's int Random.Range excludes its maximum, so nextIndex always stays within the
        // shrinking list.
        while (array.Count > 0)
        {
            //从arrayList中随机去除一个值
            nextIndex = Random.Range(0, array.Count);

            //填充队列值
            result[index] = array[nextIndex];
            //更新数组
            array.RemoveAt(nextIndex);

            index++;
        }

        return result;
    }



    /// <summary>
    /// 是否进入场景
    /// </summary>
    /// <returns></returns>
    public static bool isRun()
    {
        // True only while Master.GameState is Running.
        return !(Master.GameState != GameState.Running);
    }

    /// <summary>
    /// 判断技能碰撞的层
    /// </summary>
    /// <param name="isLayerPlayerPet"></param>
    /// <returns></returns>
    public static int getLayerSkillHideLayer(bool isLayerPlayerPet)
    {
        // Builds a bit mask of layer indices, adding each bit at most once, so += acts as a
        // bitwise OR. Skill is added unless in PK mode. With isLayerPlayerPet, Player is added
        // when PreviewScenes.instance exists, and Pet outside PK mode. Enemy is added outside PK
        // mode. A null GameControl.instance counts as non-PK for Skill but adds neither Pet nor
        // Enemy. Example: PK mode with no preview scene gives 0.
        int layerHide = 0;
        if (GameControl.instance == null || !GameControl.instance.isPKMode)
            layerHide = 1 << LayerMask.NameToLayer("Skill");//排除自身

        if (isLayerPlayerPet)
        {
            if (PreviewScenes.instance != null)
            {
                layerHide += 1 << LayerMask.NameToLayer("Player");
            }
            if (GameControl.instance != null && !GameControl.instance.isPKMode)
                layerHide += 1 << LayerMask.NameToLayer("Pet");
        }

        if (GameControl.instance != null && !GameControl.instance.isPKMode)
            layerHide += 1 << LayerMask.NameToLayer("Enemy");
        return layerHide;
    }

    /// <summary>
    /// 生成特效
    /// </summary>
    /// <param name="st"></param>
    /// <returns></returns>
    public static GameObject InstanceObject(string st)
    {
        // Forwards to the PoorManage pool, so PoorManage.instance must exist.
        return PoorManage.instance.InstanceObject(st);
    }

    /// <summary>
    /// 延迟摧毁对象
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="time"></param>
    public static void DestroyObjectDelay(GameObject obj, float time = 0,CallBack_Void callback=null)
    {
        // A null object returns without calling callback. Without a PoorHelper component,
        // Object.Destroy is called at once regardless of time, and callback runs immediately. With
        // one, both the delay and the callback are left to PoorHelper.DestroyDelay.
        if (obj == null) return;
        PoorHelper helper = obj.GetComponent<PoorHelper>();
        if (helper == null)
        {
            Object.Destroy(obj);
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            helper.DestroyDelay(time,callback);
        }        
    }

    /// <summary>
    /// 比浮点数
    /// </summary>
    public static float s_minFloat = 1E-10f;
}
