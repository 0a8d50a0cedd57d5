/*
 * Field attribute of kind TAG holding a string that is set at construction and read through tag.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class DortanorInspectorTag : DortanorInspector {

    public string tag { get { return m_tag; } }
	private string m_tag = "";

	public DortanorInspectorTag(string tagValue):base(DortanorInspectorType.TAG)
	{
        m_tag = tagValue;
	}



}
