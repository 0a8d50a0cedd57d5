/*
 * Calls the parent obstacle's trigger result once per enable when the player enters; OnEnable
 * turns the collider back on.
 */
using UnityEngine;

public class ActiveTrigger : MonoBehaviour 
{
	Collider col;

	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
		    var obstacle = transform.parent.GetComponent<ObstacleComponent>();
		    // A fieldID of zero or less skips the current-enemy-field check.
		    if(obstacle.fieldID > 0 && !GroundManager.instance.IsCurEnemyField(obstacle.fieldID, obstacle.enemyContainerID))
		        return;
		    
			col.enabled = false;

            obstacle.ActiveTriggerResult();
		}
	}
    
	void OnEnable () 
	{
		if(col == null)
			col = GetComponent<Collider>();
		col.enabled = true;
	}
}
