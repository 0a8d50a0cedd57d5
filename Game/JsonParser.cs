/*
 * Deserialize hands the text to LitJson's JsonMapper.ToObject, and Plain walks the returned
 * JsonData tree depth first. It rebuilds objects as dictionaries and arrays as lists, so callers
 * need no LitJson types. A null string returns null without being parsed.
 */
using System.Collections.Generic;

/// <summary>
/// Parses JSON into plain values: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long,
/// double, bool or null.
/// </summary>
public static class JsonParser
{
    public static object Deserialize(string json)
    {
        if (json == null)
            return null;
        return Plain(LitJson.JsonMapper.ToObject(json));
    }

    static object Plain(LitJson.JsonData data)
    {
        if (data == null)
            return null;
        if (data.IsObject)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach (string key in data.Keys)
                dict[key] = Plain(data[key]);
            return dict;
        }
        if (data.IsArray)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < data.Count; i++)
                list.Add(Plain(data[i]));
            return list;
        }
        // The kinds are tested in this order and anything left is cast to long, so ["a", true,
        // 2.5, 7] gives "a", true, 2.5 and 7L.
        if (data.IsString)
            return (string)data;
        if (data.IsBoolean)
            return (bool)data;
        if (data.IsDouble)
            return (double)data;
        return (long)data;
    }
}
