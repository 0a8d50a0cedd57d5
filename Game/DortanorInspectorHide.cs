/*
 * Field attribute carrying only the HIDE kind; one field may bear several.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class DortanorInspectorHide : DortanorInspector {
	public DortanorInspectorHide() : base(DortanorInspectorType.HIDE){}
}
