/*
 * Context-menu check that logs each child Renderer, inactive ones included, lacking a shared
 * material or main texture.
 */
using UnityEngine;

public class FindMaterial : MonoBehaviour
{
	[ContextMenu("找丢失材质")]
	void Find()
	{
		Renderer[] rs = base.transform.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < rs.Length; i++)
		{
			if (rs[i].sharedMaterial == null)
			{
				Debug.Log(rs[i].name);
				continue;
			}
			if (rs[i].sharedMaterial.mainTexture == null)
			{
				Debug.Log(rs[i].name);
				continue;
			}
		}
	}
}
