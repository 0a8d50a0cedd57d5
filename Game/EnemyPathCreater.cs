/*
 * Works out spawn slots for enemies in rows ahead of and behind this object, and can draw them as
 * editor gizmos. Awake publishes the instance and fills both arrays. The gizmo drawing rebuilds
 * them first, so Inspector edits show at once. frontPath uses +z and backPath the mirrored -z.
 */
using UnityEngine;

public class EnemyPathCreater : MonoBehaviour {

	public static EnemyPathCreater instance;
	public float startDistance;
	public float roadWidth;
	public float rowDis;
	public float columnDis;
	public int pathCount;

	public bool showGizmos;

	Vector2[] frontPath;
	Vector2[] backPath;
	// Use this for initialization
	void Awake () {
		instance = this;
		InitPath();
	}

	public void OnDrawGizmos() {
		if(showGizmos)
		{
			InitPath();
			Gizmos.color = Color.cyan;
			for(int i = 0; i < pathCount; i++)
			{
				Vector3 pos = transform.position;
				Gizmos.DrawSphere(new Vector3(pos.x + frontPath[i].x, pos.y, pos.z + frontPath[i].y), .1f);
				Gizmos.DrawSphere(new Vector3(pos.x + backPath[i].x, pos.y, pos.z + backPath[i].y), .1f);
			}
		}
	}

	/// <summary>
	/// Each row holds a centre slot and then left/right pairs at ±columnDis·j. For example,
	/// roadWidth 4 and columnDis 1 give 3 columns and 5 slots per row, so pathCount 7 needs 2 rows.
	/// A break leaves only the inner loop. The ceiled rowCount stops another row from starting.
	/// </summary>
	void InitPath(){
		frontPath = new Vector2[pathCount];
		backPath = new Vector2[pathCount];
		int columnCount = (int)(roadWidth * 0.5f / columnDis) + 1;
		int rowCount = Mathf.CeilToInt((float)pathCount / (2 * columnCount - 1));
		int index = 0;
		for(int i = 0; i < rowCount; i++)
		{
			float row = startDistance + i * rowDis;
			for (int j = 0; j < columnCount; j++) {
				if(j == 0){
					frontPath[index] = new Vector2(0, row);
					backPath[index] = new Vector2(0, -row);
					index ++;
					if(index >= pathCount){
						break;
					}

				}else{
					float column = columnDis * j;
					frontPath[index] = new Vector2(-column, row);
					backPath[index] = new Vector2(-column, -row);
					index ++;
					if(index >= pathCount){
						break;
					}
					frontPath[index] = new Vector2(column, row);
					backPath[index] = new Vector2(column, -row);
					index ++;
					if(index >= pathCount){
						break;
					}
				}
			}
		}
	}
}
