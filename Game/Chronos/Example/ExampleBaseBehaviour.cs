using UnityEngine;

using Chronos;

namespace Chronos.Example {

	/// <summary>
	/// Base class of all example components. Leverages Unity's RequireComponent attribute to add or automatically destroy a Timeline component on the GameObject.
	/// </summary>
	[RequireComponent(typeof(Timeline))]
	public abstract class ExampleBaseBehaviour : MonoBehaviour {

        /// <summary>
        /// Returns the timeline.
        /// </summary>
        public Timeline time { get { return GetComponent<Timeline>(); } }
	}
}
