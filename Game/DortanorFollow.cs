/*
 * Copies a target's position into this object each frame, per selected axis, in world or local
 * space, and optionally copies its rotation. Start records the object's own position so that axes
 * which are not followed keep that value, and Update overwrites only the followed axes of that
 * cached vector before applying it. SetFollow runs Start and then Update so that changed settings
 * take effect at once.
 */
using UnityEngine;
/// <summary>
/// 物体跟随
/// </summary>
public class DortanorFollow : MonoBehaviour
{

    //是否全局坐标
    [DortanorInspectorLabel("全局坐标",toolTip = "全局坐标还是局部坐标")]
    public bool isGlobal = true;
    //是否跟随旋转
    [DortanorInspectorLabel("是否旋转")]
    public bool isRot = true;
    //跟随对象
    [DortanorInspectorButton("应用", "SetFollow")]
    [DortanorInspectorLabel("跟随对象")]
    public Transform target;
    [DortanorInspectorBoxStart(false)]
    //按坐标轴X跟随
    [DortanorInspectorLabel("跟随坐标轴X")]
    public bool isPosX = true;
    //按坐标轴Y跟随
    [DortanorInspectorLabel("跟随坐标轴Y")]
    public bool isPosY = true;
    //按坐标轴Z跟随
    [DortanorInspectorLabel("跟随坐标轴Z")]
    [DortanorInspectorBoxEnd]
    public bool isPosZ = true;
    Vector3 selfVec;
    /// <summary>
    /// 自身对象变换组件
    /// </summary>
    Transform self;
    void Start()
    {
        self = transform;
        if (target == null)
        {
            // With no target the component disables itself so Update stops, but the starting
            // position is still recorded below.
            this.enabled = false;
        }

        if (isGlobal)
        {
            selfVec = self.position;
        }
        else
        {
            selfVec = self.localPosition;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 tarVec;
        if (target == null)
        {
            DortanorLog.Error("跟随目标为空");
            return;
        }
        // If no axis is followed, selfVec is still written back, which keeps the object pinned at
        // its recorded position.
        if (isPosX || isPosY || isPosZ)
        {
            if (isGlobal)
            {
                tarVec = target.position;
            }
            else
            {
                tarVec = target.localPosition;
            }
            if (isPosX) selfVec.x = tarVec.x;
            if (isPosY) selfVec.y = tarVec.y;
            if (isPosZ) selfVec.z = tarVec.z;
        }
        if (isGlobal)
        {
            self.position = selfVec;
            if (isRot) self.rotation = target.rotation;
        }
        else
        {
            self.localPosition = selfVec;
            if (isRot) self.localRotation = target.localRotation;
        }
    }

    void SetFollow()
    {
        // Start captures the current position again in the newly chosen space before re-enabling,
        // so unfollowed axes hold where the object is now.
        Start();
        if (target != null) this.enabled = true;
        Update();
    }
}
