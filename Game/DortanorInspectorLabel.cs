/*
 * Field attribute of kind LABEL holding a display string that is set at construction and read
 * through label.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class DortanorInspectorLabel : DortanorInspector {

    public string label{get{ return m_label;}}
	private string m_label = "";

	public DortanorInspectorLabel(string labelVal):base(DortanorInspectorType.LABEL)
	{
		m_label = labelVal;
	}



}
