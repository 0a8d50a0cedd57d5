/*
 * Two-value enum offering the choices 距离检测 and 向量检测.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	public enum EnemyDistanceCheckType
	{
		距离检测,
		向量检测
	};
}
