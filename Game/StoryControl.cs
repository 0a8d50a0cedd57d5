/*
 * A trigger volume that shows story storyID through UISpeak when the player enters it, passing
 * along the key of the parent Ground. Serialize copies the local transform, BoxCollider geometry
 * and storyID into StoryControlData. Deserialize applies that data back and builds a trigger
 * collider from it.
 */
using UnityEngine;

public class StoryControl : MonoBehaviour
{
	public int storyID;

	private void OnTriggerEnter(Collider collider)
	{
		// The collider must match on both name and tag. An object tagged Player under any other
		// name is ignored.
		if (((UnityEngine.Object)collider).name == "Player" && ((Component)collider).CompareTag("Player"))
		{
			string text = ((Component)this.transform).GetComponentInParent<Ground>().key;
			// An empty key is passed as null rather than as an empty string.
			UISpeak.Show(this.storyID, null, string.IsNullOrEmpty(text) ? null : text, null, -1);
		}
	}

	public StoryControlData Serialize()
	{
		StoryControlData storyControlData = new StoryControlData();
		storyControlData.localPosition = this.transform.localPosition;
		storyControlData.localRotation = this.transform.localRotation;
		storyControlData.localScale = this.transform.localScale;
		// The object must carry a BoxCollider. Without one, component is null and reading center
		// throws.
		BoxCollider component = base.GetComponent<BoxCollider>();
		storyControlData.center = component.center;
		storyControlData.size = component.size;
		storyControlData.storyID = this.storyID;
		return storyControlData;
	}

	public void Deserialize(StoryControlData data)
	{
		base.gameObject.layer = LayerMask.NameToLayer("Obstacle");
		this.transform.localPosition = data.localPosition;
		this.transform.localRotation = data.localRotation;
		this.transform.localScale = data.localScale;
		// Each call adds a new BoxCollider instead of reusing an existing one. Marking it as a
		// trigger makes OnTriggerEnter fire without blocking movement.
		BoxCollider boxCollider = base.gameObject.AddComponent<BoxCollider>();
		((Collider)boxCollider).isTrigger = true;
		boxCollider.center = data.center;
		boxCollider.size = data.size;
		this.storyID = data.storyID;
	}
}
