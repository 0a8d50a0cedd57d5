using System;

/// <summary>
/// Marks a field the level editor shows; it does nothing at run time (Serialize names every key itself).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DataSerializableAttribute : Attribute
{
	public Type factory;

	public string editorName;

	public bool visible = true;
}
