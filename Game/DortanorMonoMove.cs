/*
 * Moves the object each frame at a constant velocity along its own or world axes.
 */
using UnityEngine;

/// <summary>
/// 平移运动
/// </summary>
public class DortanorMonoMove : MonoBehaviour
{
    private Transform trans;
    /// <summary>
    /// 移动速度
    /// </summary>
    [DortanorInspectorLabel("移动速度")]
    public Vector3 moveSpeed;
    /// <summary>
    /// 参考坐标系
    /// </summary>
    [DortanorInspectorLabel("参考坐标系")]
    public Space moveSpace = Space.Self;
    void Awake()
    {
        trans = transform;
    }

    void Update()
    {
        // Scaling by deltaTime makes moveSpeed units per second, and a timeScale of zero stops the
        // motion.
        trans.Translate(moveSpeed * Time.deltaTime, moveSpace);
    }
}
