/*
 * Trigger volume that starts a train sequence the first time the player enters it, passing the
 * world positions of its start and end child markers to TrainContainer. It can also save and
 * restore its local pose, box collider and marker positions as TrainModeTriggerData.
 */
using UnityEngine;

public class TrainModeTrigger : MonoBehaviour {
	private bool isTriggered;
	public Transform start;
	public Transform end;

	void OnEnable()
	{
		// Clearing the flag on each enable lets a reused trigger fire again.
		isTriggered = false;
	}


	void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			if(isTriggered)
				return;
			isTriggered = true;
			TrainContainer.instance.OnStart(start.position,end.position);
		}
	}

	public TrainModeTriggerData Serialize()
	{
		TrainModeTriggerData trigData = new TrainModeTriggerData ();
		trigData.localPosition = transform.localPosition;
		trigData.localRotation = transform.localRotation;
		trigData.localScale = transform.localScale;
		
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		trigData.colliderCenter = boxCollider.center;
		trigData.colliderSize = boxCollider.size;
		
		trigData.startPos = start.localPosition;
		trigData.endPos = end.localPosition;
		return trigData;
	}


	public void Deserialize(TrainModeTriggerData data)
	{
		gameObject.layer = LayerMask.NameToLayer("Obstacle");
		transform.localPosition = data.localPosition;
		transform.localRotation = data.localRotation;
		transform.localScale = data.localScale;
		
		// A new BoxCollider is added on every call, so this expects a GameObject without one.
		BoxCollider tempBoxCollider = gameObject.AddComponent<BoxCollider>();
		tempBoxCollider.isTrigger = true;
		tempBoxCollider.center = data.colliderCenter;
		tempBoxCollider.size = data.colliderSize;
		
		start = new GameObject ("start").transform;
		start.parent = transform;
		start.localPosition = data.startPos;
		
		end = new GameObject ("end").transform;
		end.parent = transform;
		
		end.localPosition = data.endPos;
	}
}
