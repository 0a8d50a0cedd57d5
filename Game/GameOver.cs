/*
 * Each time the component is enabled, it shows the NPC, plays its idle clip and sets curState to
 * State_Start.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
	private const int State_None = 0;
	private const int State_Start = 1;
	private const int State_Middle = 2;
	private const int State_End = 3;
	
	public Transform start;
	public Transform middle;
	public Transform end;
	
	public float speed;
	[HowinInspectorLabel("npc animation")]
	[HowinInspectorTag("NPC")]
	public Animation npcAni;
	public string idleName;
	public string handUpName;//走到中间到时候做的动作

	public AudioSource audio;//滑翔机的声音
	
	private int curState = State_None;
	
	private Vector3 startMidPos;
	
	
	public void Update()
	{
	
	}
	
	/// <summary>
	/// Gives the signed distance of tr ahead of the player along the player's forward axis; a
	/// negative value means it is behind.
	/// </summary>
	private float GetTriggerPointOffset(Transform tr)
	{
		return Vector3.Dot(PlayerControl.Instance.trans.forward,
			tr.position - PlayerControl.Instance.trans.position);
	}
	
	private void HideNpc()
	{
		npcAni.gameObject.SetActive(false);
	}
	
	private void OnEnable()
	{
		curState = State_Start;
		npcAni.gameObject.SetActive(true);
		npcAni.Play(idleName);
	}
}
