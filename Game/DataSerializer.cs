using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Writes or reads level records as plain UTF-8 text, one "key: value" per line:
///
///   class: SegmentSequence
///   chunks:
///     - trackType: Underworld
///       waypoints:
///         - 0, 0, 0
///         - 0, 0, 50
///   obstacles:
///     - enemyFields:
///         - enemyWaves:
///             - enemys:
///                 - enemyID: 101
///
/// A nested record is an indented block; an array gives one "- " item per line, a record item starting
/// on its dash line. Vectors are "x, y, z", quaternions "x, y, z, w" (or three Euler angles), enums by
/// name, numbers in invariant culture. Lines starting with # are comments. The first line names the
/// top-level record's class, for factories that make one of several classes.
/// One instance either writes or reads. When reading, a key absent from the data leaves its field as it
/// was; a null value is not written.
/// </summary>
public class DataSerializer
{
	readonly StringBuilder output;

	readonly Dictionary<string, object> input;

	int indent;

	bool dash;

	DataSerializer(StringBuilder output, Dictionary<string, object> input)
	{
		this.output = output;
		this.input = input;
	}

	public static byte[] Serialize(IDataSerializable record)
	{
		DataSerializer writer = new DataSerializer(new StringBuilder(), null);
		writer.Line("class: " + record.GetType().Name);
		record.Serialize(writer);
		return Encoding.UTF8.GetBytes(writer.output.ToString());
	}

	/// <summary>
	/// Reads a record written by Serialize (or by hand); the factory makes it from the class named in the
	/// data.
	/// </summary>
	public static object Deserialize(byte[] data, IDataSerializableFactory factory)
	{
		List<KeyValuePair<int, string>> lines = new List<KeyValuePair<int, string>>();
		string[] text = Encoding.UTF8.GetString(data).TrimStart('\uFEFF').Split('\n');
		for (int n = 0; n < text.Length; n++)
		{
			string line = text[n].TrimEnd();
			string trimmed = line.TrimStart();
			if (trimmed.Length > 0 && !trimmed.StartsWith("#"))
				lines.Add(new KeyValuePair<int, string>(line.Length - trimmed.Length, trimmed));
		}
		int i = 0;
		Dictionary<string, object> root = lines.Count == 0 ? new Dictionary<string, object>() : Parse(lines, ref i) as Dictionary<string, object>;
		if (root == null || i < lines.Count)
			throw new InvalidDataException("level data: unexpected indentation or item at \"" + lines[Math.Min(i, lines.Count - 1)].Value + "\"");
		object className;
		root.TryGetValue("class", out className);
		return Read(root, factory, className as string);
	}

	public void Serialize<T>(string key, ref T value)
	{
		if (input == null)
		{
			if (value == null) return;
			if (value is Array)
			{
				Line(key + ":");
				foreach (object item in (Array)(object)value) Line("  - " + Text(item));
			}
			else Line(key + ": " + Text(value));
		}
		else if (input.ContainsKey(key)) value = (T)FromNode(input[key], typeof(T));
	}

	public void Serialize<T>(string key, ref T value, IDataSerializableFactory factory) where T : IDataSerializable
	{
		if (input == null)
		{
			if (value == null) return;
			Line(key + ":");
			Write(value, false);
		}
		else if (input.ContainsKey(key)) value = (T)Read(input[key], factory, null);
	}

	public void Serialize<T>(string key, ref T[] values, IDataSerializableFactory factory) where T : IDataSerializable
	{
		if (input == null)
		{
			if (values == null) return;
			Line(key + ":");
			foreach (T item in values) Write(item, true);
		}
		else if (input.ContainsKey(key))
		{
			List<object> items = input[key] as List<object> ?? new List<object>();
			values = new T[items.Count];
			for (int i = 0; i < items.Count; i++) values[i] = (T)Read(items[i], factory, null);
		}
	}

	// A record item's first line carries the dash; an item with no lines is a bare dash.
	void Write(IDataSerializable record, bool item)
	{
		indent += item ? 4 : 2;
		dash = item;
		if (record != null) record.Serialize(this);
		if (dash) Line("");
		dash = false;
		indent -= item ? 4 : 2;
	}

	void Line(string text)
	{
		output.Append(' ', dash ? indent - 2 : indent).Append((dash ? "- " + text : text).TrimEnd()).Append('\n');
		dash = false;
	}

	static IDataSerializable Read(object node, IDataSerializableFactory factory, string className)
	{
		IDataSerializable record = factory.Create(className);
		record.Serialize(new DataSerializer(null, node as Dictionary<string, object> ?? new Dictionary<string, object>()));
		return record;
	}

	static string Text(object value)
	{
		if (value is bool) return (bool)value ? "true" : "false";
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return Text(v.x) + ", " + Text(v.y) + ", " + Text(v.z);
		}
		if (value is Quaternion)
		{
			Quaternion q = (Quaternion)value;
			return Text(q.x) + ", " + Text(q.y) + ", " + Text(q.z) + ", " + Text(q.w);
		}
		IFormattable formattable = value as IFormattable;
		return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
	}

	static object FromNode(object node, Type type)
	{
		if (type.IsArray)
		{
			List<object> items = node as List<object> ?? new List<object>();
			Array array = Array.CreateInstance(type.GetElementType(), items.Count);
			for (int i = 0; i < items.Count; i++) array.SetValue(FromNode(items[i], type.GetElementType()), i);
			return array;
		}
		string text = node as string ?? "";
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Vector3) || type == typeof(Quaternion))
		{
			string[] parts = text.Split(',');
			float[] f = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) f[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
			return f.Length == 3 ? Quaternion.Euler(f[0], f[1], f[2]) : new Quaternion(f[0], f[1], f[2], f[3]);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// A block of lines at one indentation: a list when it starts with a dash, else a map.
	static object Parse(List<KeyValuePair<int, string>> lines, ref int i)
	{
		int at = lines[i].Key;
		if (IsItem(lines[i].Value))
		{
			List<object> list = new List<object>();
			while (i < lines.Count && lines[i].Key == at && IsItem(lines[i].Value))
			{
				string rest = lines[i].Value.Substring(1).Trim();
				if (rest.IndexOf(':') > 0)
				{
					// "- key: value" starts a record whose lines sit two places right of the dash.
					lines[i] = new KeyValuePair<int, string>(at + 2, rest);
					list.Add(Parse(lines, ref i));
				}
				else
				{
					i++;
					list.Add(rest.Length > 0 ? rest : Child(lines, ref i, at));
				}
			}
			return list;
		}
		Dictionary<string, object> map = new Dictionary<string, object>();
		while (i < lines.Count && lines[i].Key == at && !IsItem(lines[i].Value))
		{
			string line = lines[i].Value;
			int colon = line.IndexOf(':');
			if (colon <= 0) throw new InvalidDataException("level data: expected \"key: value\" at \"" + line + "\"");
			string value = line.Substring(colon + 1).Trim();
			i++;
			map[line.Substring(0, colon).Trim()] = value.Length > 0 ? value : Child(lines, ref i, at);
		}
		return map;
	}

	static object Child(List<KeyValuePair<int, string>> lines, ref int i, int at)
	{
		return i < lines.Count && lines[i].Key > at ? Parse(lines, ref i) : null;
	}

	static bool IsItem(string line)
	{
		return line == "-" || line.StartsWith("- ");
	}
}
