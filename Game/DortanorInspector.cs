/*
 * Abstract field attribute: each subclass passes its fixed kind, exposed read-only as
 * inspectorType, and index and toolTip stay settable.
 */
using UnityEngine;

public abstract class DortanorInspector : PropertyAttribute {
	private DortanorInspectorType m_inspectorType;
	public DortanorInspectorType inspectorType{get{ return m_inspectorType;}}
    public int index;
	public string toolTip;
	public DortanorInspector(DortanorInspectorType inspectorTypeVal){
		m_inspectorType = inspectorTypeVal;
	}

}
