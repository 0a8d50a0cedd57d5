using UnityEngine;

namespace Howin
{
	/// <summary>
	/// GameObject helpers.
	/// </summary>
	public static class HowinMonoUtil
	{
		/// <summary>
		/// Puts the object and everything under it on the layer.
		/// </summary>
		public static void SetLayer(GameObject gameObject, int layer)
		{
			gameObject.layer = layer;
			foreach (Transform child in gameObject.transform)
				SetLayer(child.gameObject, layer);
		}
	}
}
