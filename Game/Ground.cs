/*
 * A ground segment that slides toward negative Z every frame while the game is running, at the
 * speed TrainContainer.instance reports. Segments link to neighbours through preGround and
 * nextGround, and HideGround unlinks a segment and releases it.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
	public Transform start;
	public Transform end;
	public int obstacleID;
	public int buildID;
	public string key;
	public int sceneID = 1;
	public Ground preGround;
	public Ground nextGround;

	public void HideGround()
	{
		// This clears its own links and the next segment's back-link, so the next segment no
		// longer points at this one. The previous segment's nextGround is not touched here.
		this.preGround = null;
		if ((UnityEngine.Object)this.nextGround != (UnityEngine.Object)null)
		{
			this.nextGround.preGround = null;
			this.nextGround = null;
		}
		if ((UnityEngine.Object)base.GetComponent<Obstacles>() != (UnityEngine.Object)null)
			base.GetComponent<Obstacles>().OnDisableObstacle();
		else
			AssetManager.instance.addObject(base.gameObject, true);
	}

	private void Update()
	{
		if (Master.GameState == GameState.Running && (bool)TrainContainer.instance)
		{
			// Scaling by deltaTime keeps the speed per second independent of frame rate. For
			// example, a speed of 10 moves the segment back 10 units each second.
			base.transform.position -= Vector3.forward * TrainContainer.instance.GetCurSpeed() * Time.deltaTime;
		}
	}
}
