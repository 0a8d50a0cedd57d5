/*
 * On entering a Ground-layer trigger, it raycasts straight down against Ground only and spawns the
 * particle prefab, unrotated, where the ray hits.
 */
using UnityEngine;

public class OnHitGround : MonoBehaviour {

	public GameObject particle;
	
	public void OnTriggerEnter(Collider col) {
		HowinLog.Log(new object[]{col.gameObject.name});
		if(col.gameObject.layer == LayerMask.NameToLayer("Ground")) {
			RaycastHit hit;
			if(Physics.Raycast(transform.position, -Vector3.up, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Ground"))) {
				Instantiate(particle, hit.point, Quaternion.identity);
			}
		}
	}
}
