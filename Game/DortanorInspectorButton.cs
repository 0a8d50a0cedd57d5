using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class DortanorInspectorButton : DortanorInspector {

	public string label{get{ return m_label;}}
	private string m_label = "";

	public string methodName{get{ return m_methodName;}}
	private string m_methodName = "";

	/// <summary>
	/// A button with the label text that calls the component's method named methodName.
	/// </summary>
	public DortanorInspectorButton(string labelVal, string methodNameVal):base(DortanorInspectorType.BUTTON)
	{
		m_label = labelVal;
		m_methodName = methodNameVal;
	}
}
