using UnityEngine;

/// <summary>
/// 翅膀动画控制
/// </summary>
public class WingAnimatorControl : PlayerAnimatorControl
{

}
