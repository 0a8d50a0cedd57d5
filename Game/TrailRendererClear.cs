/*
 * Keeps a trail from drawing a streak from its old position when the object is re-enabled soon
 * after being disabled, by shrinking the trail time to nearly zero and restoring it later.
 */
using UnityEngine;

/// <summary>
/// 拖尾效果清除辅助
/// 组件使用说明：
/// 1.放在退拖尾同一个对象上使用
/// 2.退拖尾的time属性控制拖尾的消失时间
/// 3.文本编辑器查看该脚本来了解更多
/// </summary>
public class TrailRendererClear : MonoBehaviour
{
    TrailRenderer rend;
    float time;
    float hideTime = 0;
    bool isUpdate = false;
    void Awake()
    {
        rend = GetComponent<TrailRenderer>();
        if (rend == null)
        {
            this.enabled = false;
            return;
        }
        time = rend.time;
        isUpdate = false;
    }

    void OnEnable()
    {
        // hideTime is rewound so that Update restores the time about 0.02 s later; with time 1 at
        // Time.time 10, hideTime is 9.02 and restoration happens after 10.02.
        if (Time.time - hideTime < time)
        {
            rend.time = 0.01f;
            isUpdate = true;
            hideTime = Time.time - time + 0.02f;
        }
    }

    void OnDisable()
    {
        isUpdate = false;
        hideTime = Time.time;
    }

    void Update()
    {
        if (isUpdate)
        {
            if (Time.time - hideTime > time)
            {
                rend.time = time;
                isUpdate = false;
            }
        }
    }
}
