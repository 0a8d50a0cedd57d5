using UnityEngine;
using System.Text;

/// <summary>
/// 日志：参数以空格连接，写到控制台和DortanorToolView
/// </summary>
public static class DortanorLog {
	public static bool IsOpen = true;

	public static void Open(){
		IsOpen = true;
	}

	public static void Close(){
		IsOpen = false;
	}

	public static void Log(params object[] args){
		if(!IsOpen) return;
		StringBuilder str = Join(args);
		Debug.Log(str.ToString());
		DortanorToolView.Log(str);
	}

	/// <summary>
	/// Errors are written even while the log is closed.
	/// </summary>
	public static void Error(params object[] args){
		StringBuilder str = Join(args);
		Debug.LogError(str.ToString());
		DortanorToolView.Log(str);
	}

	static StringBuilder Join(object[] args){
		StringBuilder str = new StringBuilder();
		// A null array (Log(null)) prints as "null", like a null item.
		if(args == null) return str.Append("null");
		for(int i = 0; i < args.Length; i++){
			if(i > 0) str.Append(' ');
			str.Append(args[i] == null ? "null" : args[i].ToString());
		}
		return str;
	}
}
