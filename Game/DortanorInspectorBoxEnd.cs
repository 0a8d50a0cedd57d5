/*
 * Field attribute carrying only the BOX_END kind; one field may bear several.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class DortanorInspectorBoxEnd : DortanorInspector {
	public DortanorInspectorBoxEnd() : base(DortanorInspectorType.BOX_END){}
}
