/// <summary>
/// Kind of a DortanorInspector field marker.
/// </summary>
public enum DortanorInspectorType {
	LABEL,
	TAG,
	HIDE,
	BOX_START,
	BOX_END,
	BUTTON,
}
