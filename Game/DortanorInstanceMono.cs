/*
 * Per-type MonoBehaviour singleton: the getter first looks for an existing T in the scene and
 * otherwise creates a GameObject named after T. Awake also claims the slot for a component placed
 * by hand.
 */
using UnityEngine;

/// <summary>
/// 新方式：自动创建Instance
/// </summary>
public class DortanorInstanceMono<T>:MonoBehaviour where T : DortanorInstanceMono<T> {
	private static T m_instance;
	public static T instance {
		get {
			// Unity's overloaded == treats a destroyed component as null, so after DestroyMono a
			// later read finds or creates another instance.
			if(m_instance == null){
				m_instance = FindObjectOfType<T>();
				if(m_instance == null) {
					m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				m_instance.OnInstance();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// 旧方式：用户自己添加Instance
	/// </summary>
	void Awake(){
		if(m_instance == null){
			m_instance = (T)this;
			OnInstance();
		}
	}

	protected virtual void OnInstance(){
		
	}

	public void DestroyMono(){
		if(m_instance != null)
		{
			OnDestroyMono();
			Destroy(this.gameObject);
		}
	}

	protected virtual void OnDestroyMono(){
		
	}
	
}
