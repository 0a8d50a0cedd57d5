/*
 * Static event bus keyed by name. Listeners live in a scene table or a global table, and a
 * dispatch calls the scene list for the name and then the global list. While a dispatch runs,
 * RemoveListener calls are queued in purge, and the outermost Dispatch applies the queue after
 * both lists are walked. ClearSceneListeners empties only the scene table. The convenience
 * overloads fill one shared DortanorEvent and forward it to Dispatch(DortanorEvent).
 */
using System;
using System.Collections.Generic;

 /// <summary>事件分发器，无依赖的事件，跨类通信。
 /// 示例：
	/// DortanorEvent evt = DortanorEventDispatcher.GetEvent("update_player");  //1.生成新的事件实例
	/// evt.int1 = 1001;																				// 2.数据填写
	/// DortanorEventDispatcher.Dispatch(evt);																// 3.发送数据
	/// 
	/// DortanorEventDispatcher.Dispatch("update_player");  // 1.直接调用
	/// 
	/// DortanorEventDispatcher.Dispatch("update_player", 1001);  // 2.直接调用，把int1数据传递
	/// 
	/// 3.建议的参数类型如下：
	///	int int1
 	///	int int2
 	///	float float1
 	///	float float2
 	///	string string1
 	///	string string2
 	///	object obj
	///	DortanorEventDispatcher.AddListener("update_player", HandlePlayer);
	///	void HandlePlayer(DortanorEvent evt){
	///		DortanorLog.Log(evt.name, evt.int1, evt.int2);
	///	}
 /// </summary>
 
 public class DortanorEventDispatcher
 {

	/// <summary>
	/// Keyed by event name; ClearSceneListeners empties this table.
	/// </summary>
	static Dictionary<String, List<DortanorEventDelegate>> sceneEventCallbacks
	= new Dictionary<String, List<DortanorEventDelegate>>();


	/// <summary>
	/// Keyed by event name; entries leave only through RemoveListener.
	/// </summary>
	static Dictionary<String, List<DortanorEventDelegate>> globalEventCallbacks
	= new Dictionary<String, List<DortanorEventDelegate>>();

	/// <summary>
	/// 添加事件监听
	/// </summary>
	/// <param name="evt">事件名称</param>
	/// <param name="callback">注册追加事件的委托</param>
	/// <param name="scopeGlobal">是否是长期监听事件，默认false；当新场景开始时，会自动清空监听；否则设置为true，长期监听，一般不需要取消</param>
	public static void AddListener(string evt, DortanorEventDelegate callback, bool scopeGlobal = false)
	{
		// A new name gets a list holding the callback and returns. An existing list skips a
		// callback already in it, so registering twice still gives one call per dispatch.
		if(scopeGlobal)
		{
			if (!globalEventCallbacks.ContainsKey(evt))
			{
				globalEventCallbacks.Add(evt, new List<DortanorEventDelegate>());
				globalEventCallbacks[evt].Add(callback);
				return;

			}
			
			if (!globalEventCallbacks[evt].Contains(callback))//访问数组形式
				globalEventCallbacks[evt].Add(callback);
		}else
		{
			if (!sceneEventCallbacks.ContainsKey(evt))
			{
				sceneEventCallbacks.Add(evt, new List<DortanorEventDelegate>());
				sceneEventCallbacks[evt].Add(callback);
				return;
			}

			if (!sceneEventCallbacks[evt].Contains(callback))//访问数组形式
				sceneEventCallbacks[evt].Add(callback);
		}
		
	}

	/// <summary>
	///  移除事件监听
	/// </summary>
	/// <param name="evtName">事件名称</param>
	/// <param name="callback">事件的委托</param>
	/// <param name="isNow">是否立即执行</param>
	public static void RemoveListener(string evtName, DortanorEventDelegate callback, bool isNow = false)
	{


        // Outside a dispatch, or with isNow, the callback is removed at once. Inside a dispatch it
        // is queued, because removing from a list that Dispatch walks by index would shift the
        // next listener into the current slot and skip it.
        if (!dispatching || isNow)
        {
            // No scope is passed in, so the callback is removed from both tables.
            if (sceneEventCallbacks.ContainsKey(evtName))
            { 
                sceneEventCallbacks[evtName].Remove(callback);
            }

            if (globalEventCallbacks.ContainsKey(evtName))
            { 
                globalEventCallbacks[evtName].Remove(callback);
            }
            
        }
        else
        {
            purge.Add(new KeyValuePair<string, DortanorEventDelegate>(evtName, callback));
        }


	}


	/// <summary>
	/// 分发事件
	/// </summary>
	/// <param name="evt"></param>
	public static void Dispatch(DortanorEvent evt)
	{

		// A listener may dispatch again; keeping the old flag tells a nested call it is not the
		// outermost, so it leaves purge alone.
		bool wasDispatching = dispatching;
		dispatching = true;

		string evtName = evt.name;

		
		if (sceneEventCallbacks.ContainsKey(evtName))
		{
			List<DortanorEventDelegate> callbacks = sceneEventCallbacks[evtName];
			// Count is read again on each pass, so a listener added to this name during the
			// dispatch is called in the same pass.
			for (int i = 0; i < callbacks.Count; i++)
			{
				callbacks[i](evt);
			}
		}

		if (globalEventCallbacks.ContainsKey(evtName))
		{
			List<DortanorEventDelegate> callbacks = globalEventCallbacks[evtName];
			for (int i = 0; i < callbacks.Count; i++)
			{
				callbacks[i](evt);
			}
		}


        
		// Queued removals are applied only here, by the outermost dispatch, after both tables have been walked.
		if (!wasDispatching && purge.Count != 0)
		{
			foreach (KeyValuePair<string, DortanorEventDelegate> key in purge)
			{
                if(sceneEventCallbacks.ContainsKey(key.Key)){   
				    sceneEventCallbacks[key.Key].Remove(key.Value);
                }
                if(globalEventCallbacks.ContainsKey(key.Key)){   
				    globalEventCallbacks[key.Key].Remove(key.Value);
                }
			}

			purge.Clear();
		}

		
		dispatching = wasDispatching;
	}
	/// <summary>
	/// One shared instance; DortanorEvent is a struct, so GetEvent returns a copy and the caller's
	/// edits never reach this field.
	/// </summary>
	static DortanorEvent paramEvt;
	public static DortanorEvent GetEvent(string nameStr)
	{
		// Every field is reset so values from an earlier dispatch do not carry into the copy
		// returned.
		paramEvt.name = nameStr;
		paramEvt.int1 = 0;
		paramEvt.int2 = 0;
		paramEvt.float1 = 0;
		paramEvt.float2 = 0;
		paramEvt.string1 = "";
		paramEvt.string2 = "";
		paramEvt.obj = null;
		
		return paramEvt;
	}

	public static void Dispatch(string nameStr)
	{
		Dispatch(nameStr, 0, 0, 0, 0, "", "", null);
	}

	public static void Dispatch(string nameStr,  int int1, int int2 = 0)
	{
		Dispatch(nameStr, int1, int2, 0, 0, "", "", null);
	}

	public static void Dispatch(string nameStr, float float1, float float2 = 0)
	{
		Dispatch(nameStr, 0, 0, float1, float2, "", "", null);
	}

	public static void Dispatch(string nameStr, string string1, string string2 = "")
	{
		Dispatch(nameStr, 0, 0, 0, 0, string1, string2, null);
	}

	public static void Dispatch(string nameStr, int int1, int int2, float float1, float float2, string string1, string string2, object obj)
	{
		// The shared field is reused, and Dispatch receives it by value, so a nested call that
		// overwrites paramEvt does not change the event earlier listeners were given.
		paramEvt.name = nameStr;
		paramEvt.int1 = int1;
		paramEvt.int2 = int2;
		paramEvt.float1 = float1;
		paramEvt.float2 = float2;
		paramEvt.string1 = string1;
		paramEvt.string2 = string2;
		paramEvt.obj = obj;

		Dispatch(paramEvt);
	}

	public static void ClearSceneListeners()
	{
		// Removals queued in purge stay queued; the ContainsKey checks in Dispatch skip names that
		// are no longer present.
		sceneEventCallbacks.Clear();
	}

	/// <summary>标志正在分发事件。</summary>
	static bool dispatching = false;

	/// <summary>删除事件队列。</summary>
	static List<KeyValuePair<String, DortanorEventDelegate>> purge
	= new List<KeyValuePair<string, DortanorEventDelegate>>();
 }
