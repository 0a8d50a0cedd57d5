/*
 * Holds a serializable pair of PlayMaker float values, min and max, with no logic of its own.
 */
using HutongGames.PlayMaker;
using System;

namespace HutongGames.PlayMaker.Actions
{
	[Serializable]
	public class CustomFloatRandom
	{
		public FsmFloat min;
		public FsmFloat max;
	}
}
