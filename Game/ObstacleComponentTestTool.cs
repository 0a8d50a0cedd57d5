/*
 * Editor helper that copies animation trigger and animation settings from the ObstacleComponent on
 * its own GameObject to a list of other obstacles. It also lets other code ask whether an obstacle
 * shares that component's obstacleID. The last instance to run Awake becomes the static instace.
 */
using UnityEngine;

public class ObstacleComponentTestTool : MonoBehaviour {
	public static ObstacleComponentTestTool instace;

	[HowinInspectorButton("复制到", "CopyToFunc")]
	[HowinInspectorBoxStart(true)]
	public bool copyToBlnS;
	public ObstacleComponent[] copyToList;	//copyto列表
	[HowinInspectorBoxEnd]
	public bool copyToBlnE;

	void Awake()
	{
		instace = this;
	}

	public static bool CheckItem(ObstacleComponent itemVal){
		if(instace == null)
			return false;

		ObstacleComponent tOC = instace.GetComponent<ObstacleComponent>();
		if(tOC == null)
			return false;

		if(tOC.obstacleID != itemVal.obstacleID)
			return false;

		return true;
	}

	public ObstacleComponent GetTarget(){
		return instace.GetComponent<ObstacleComponent>();
	}

	//复制目标
	void CopyToFunc()
	{
		ObstacleComponent tOC = gameObject.GetComponent<ObstacleComponent>();

		for(int i=0;i<copyToList.Length;i++){
			if(copyToList[i] != null){
				copyToList[i].multiAnimTriggerData.SetData(tOC.multiAnimTriggerData);
				copyToList[i].multiAnimDef.SetData(tOC.multiAnimDef);

				ObstacleMultiAnimData[] tAnimDatas = copyToList[i].multiAnimList;

				// Entries are copied pairwise up to the shorter list: with 3 target entries and 2
				// source entries, target entry 2 keeps its own data.
				for(int j=0;j<tAnimDatas.Length;j++){
					if(tOC.multiAnimList.Length > j){
						tAnimDatas[j].SetData(tOC.multiAnimList[j]);
					}
				}
			}
		}
	}
}
