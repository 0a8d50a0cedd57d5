/*
 * Animates a background spectator for the PK scene. It shows one random weapon prop, idles, and
 * plays cheer or disappointment triggers when a PKAudienceEvent arrives. It hides itself when its
 * RoleID is the player's or the PK AI's, and each frame it turns towards the audience camera.
 */
using UnityEngine;


public class PKAudience : MonoBehaviour {
	
	public GameObject[] weapons;

	public Animator anim;
	private Transform self;
	private float oriSize_Z;
	public int RoleID;
	void Awake(){
		ShowRandomWeapon();
		//随便动动
		anim.SetTrigger("StandTrigger");
		self = transform;
		oriSize_Z = self.localScale.z;

	}

	void OnEnable(){
		GameEventDispatcher.addListener(PKAudienceEvent.name, OnAudienceMotion);
		// The listener is added before the object may be switched off; OnDisable then removes it.
		if( RoleID == GameControl.instance.playerId || RoleID == GameControl.instance.PKAIID ){
			this.gameObject.SetActive(false);
		}
	}

	void OnDisable(){
		GameEventDispatcher.removeListener(PKAudienceEvent.name, OnAudienceMotion);
	}

	void OnAudienceMotion(object sender, GameEvent evt){
		PKAudienceEvent evt2 = evt as PKAudienceEvent;
		switch(evt2.motion){
			case PKAudienceEvent.AudienceMotion.欢呼:
				anim.SetTrigger("GoodTrigger");
				break;
			case PKAudienceEvent.AudienceMotion.失望:
				anim.SetTrigger("BadTrigger");
				break;
		}
	}
	//随机显示武器组件
	void ShowRandomWeapon(){
		if(weapons != null && weapons.Length > 0){
			int randomIndex = Random.Range(0, weapons.Length);
			for (int i = 0; i < weapons.Length; i ++) {
				if(i == randomIndex){
					if(weapons[i] != null){
						weapons[i].SetActive(true);
					}
				}else{
					if(weapons[i] != null){
						weapons[i].SetActive(false);
					}
				}

			}
		}
	}

	private float sizeFix;

	private Vector3 tempPos;
	Vector3 tempScale;

	void Update(){

		//根据物体Scale_z与法线方向计算标准Scale_Z
		tempPos = GameControl.instance.PKAudienceCameraTrans.position;
		tempPos.y = self.position.y;
		self.right = (tempPos - self.position).normalized;
		// Local right is aimed at the camera in the horizontal plane. The z scale equals the
		// original times the cosine between camera forward and -right. For example, an original of
		// 1 seen 60° off gives 0.5, and seen straight on gives 1.
		sizeFix = oriSize_Z * Vector3.Dot( GameControl.instance.PKAudienceCameraTrans.forward,  - self.right);
		tempScale = self.localScale;
		tempScale.z = sizeFix;
		self.localScale = tempScale;
	}
}
