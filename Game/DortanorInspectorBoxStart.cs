/*
 * Field attribute of kind BOX_START that one field may bear several times; the optional
 * constructor flag, default false, is exposed read-only as isFirst.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class DortanorInspectorBoxStart : DortanorInspector {

    public bool isFirst { get { return m_isFirst; } }
	private bool m_isFirst = false;

	
    public DortanorInspectorBoxStart(bool isFirstVal = false)
        : base(DortanorInspectorType.BOX_START)
	{
        m_isFirst = isFirstVal;
	}
}
