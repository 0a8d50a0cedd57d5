/// <summary>
/// 旧方式：需要自己声明Instance，且字段会被静态类任意字段引用
/// </summary>
public class DortanorInstanceEasy<T> where T : DortanorInstanceEasy<T> ,new() {
    /// <summary>
    /// 自己的静态变量放这里，唯一引用
    /// </summary>
    private static T m_instance;

    /// <summary>
    /// 传统的单例模式
    /// </summary>
	public static T instance {
		// Each closed T has its own static slot. The first read creates T and runs OnInstance, and
		// later reads return that object.
		get {
			if(m_instance == null){
				m_instance = new T();
				m_instance.OnInstance();
			}
			return m_instance;
		}
	}

    protected virtual void OnInstance(){

    }

    /// <summary>
    /// OnDestroy runs before the slot is cleared, so the next read of instance builds a fresh T.
    /// </summary>
    public void Destroy()
    {
        OnDestroy();
        m_instance = null;
        
    }

    protected virtual void OnDestroy(){
        
    }

}
