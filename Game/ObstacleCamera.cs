/*
 * Drives a scripted camera path when the player enters this object's trigger box. Each node child
 * supplies a world position and a local rotation, which ShowObstacleCamera hands with the time and
 * delay arrays to CameraFollow. The m_isEnable flag, set in OnEnable, lets the path fire once per
 * enable. Serialize and Deserialize save the trigger, settings and nodes, recreating the nodes as
 * child objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleCamera : MonoBehaviour
{
	public int fildID;

	public int enemyContainerID;

	public GameObject[] nodesLocalPosition;

	protected bool m_isEnable;

	public float[] time;

	public float[] delay;

	public bool isReturnStart = true;
	/// <summary>
	/// 外置启用方法
	/// </summary>
	public void OnEnable()
	{
		m_isEnable = true;
	}

	public void ShowObstacleCamera()
	{
		if (m_isEnable)
		{
			m_isEnable = false;

			List<Vector3> posList = new List<Vector3>();
			List<Vector3> rotateList = new List<Vector3>();
			// With no nodes, an empty path is still passed on.
			if (nodesLocalPosition != null)
			{
				for (int i = 0; i < nodesLocalPosition.Length; i++)
				{
					// Positions are taken in world space but rotations in local space; Serialize
					// stores both as local values.
					posList.Add(nodesLocalPosition[i].transform.position);
					rotateList.Add(nodesLocalPosition[i].transform.localRotation.eulerAngles);
				}
			}
			
			CameraFollow.Instance.ShowObstacleCamera(rotateList,posList, time, delay,isReturnStart);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
			return;
		// Only a fildID of zero or less starts the camera path from this trigger.
		if (fildID > 0)
		{
		}
		else
			ShowObstacleCamera();
	}

	public ObstacleCameraData Serialize()
	{
		ObstacleCameraData data = new ObstacleCameraData();
		data.enemyContainerID = enemyContainerID;
		data.fildID = fildID;
		data.localPosition = transform.localPosition;
		data.localRotation = transform.localRotation;
		data.localScale = transform.localScale;
		data.isReturnStart = isReturnStart;
		if (time != null)
		{
			data.time = new float[time.Length];
			// The arrays are copied, so the data object holds its own copies.
			System.Array.Copy(time, data.time, time.Length);
		}
		if (delay != null)
		{
			data.delay = new float[delay.Length];
			System.Array.Copy(delay, data.delay, delay.Length);
		}

		if (nodesLocalPosition != null)
		{
			data.nodesLocalPosition = new Vector3[nodesLocalPosition.Length];
			data.rotate = new Vector3[nodesLocalPosition.Length];
			for (int i = 0; i < nodesLocalPosition.Length; i++)
			{
				data.nodesLocalPosition[i] = nodesLocalPosition[i].transform.localPosition;
				data.rotate[i] = nodesLocalPosition[i].transform.localRotation.eulerAngles;
			}
		}
		else
			data.nodesLocalPosition = new Vector3[0];

		BoxCollider collider = GetComponent<BoxCollider>();
		data.center = collider.center;
		data.size = collider.size;
		return data;
	}

	public void Deserialize(ObstacleCameraData data)
	{
		gameObject.layer = LayerMask.NameToLayer("Obstacle");
		fildID = data.fildID;
		enemyContainerID = data.enemyContainerID;
		isReturnStart = data.isReturnStart;
		transform.localPosition = data.localPosition;
		transform.localRotation = data.localRotation;
		transform.localScale = data.localScale;
		if (data.time != null)
		{
			time = new float[data.time.Length];
			System.Array.Copy(data.time, time, data.time.Length);
		}
		if (data.delay != null)
		{
			delay = new float[data.delay.Length];
			System.Array.Copy(data.delay, delay, delay.Length);
		}

		if (data.nodesLocalPosition != null)
		{
			nodesLocalPosition = new GameObject[data.nodesLocalPosition.Length];
			// Missing or mismatched rotations are replaced in data by zeros, giving every node an
			// identity rotation.
			if (data.rotate == null || data.rotate.Length != data.nodesLocalPosition.Length)
			{
				data.rotate = new Vector3[data.nodesLocalPosition.Length];
			}
            
            for (int i = 0; i < data.nodesLocalPosition.Length; i++)
			{
				
				GameObject obj = new GameObject("移动点"+i);
				obj.transform.parent = transform;
				obj.transform.localScale =  Vector3.one;
				obj.transform.localRotation = Quaternion.Euler(data.rotate[i]);
				obj.transform.localPosition = data.nodesLocalPosition[i];
				nodesLocalPosition[i] = obj;
			}
		}
		else
		{
			nodesLocalPosition = new GameObject[0];
        }

		// A new trigger box is added on every call.
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		collider.center = data.center;
		collider.size = data.size;
	}
}
