using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps one T as an XML file (System.Xml.Serialization): editor tools write it under a folder of
/// the project, and the game reads it back from Resources.
/// </summary>
public class XMLReader<T>
{
    string m_path;

    public XMLReader(string folder, string file)
    {
        m_path = Path.Combine(folder, file);
    }

    /// <summary>
    /// Writes data to folder/file, making the folder when it is missing.
    /// </summary>
    public void ExportXMLDataInEditorMode(T data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_path)));
        using (StreamWriter writer = new StreamWriter(m_path))
        {
            new XmlSerializer(typeof(T)).Serialize(writer, data);
        }
    }

    /// <summary>
    /// Reads the TextAsset at resPath (a Resources path without extension); default(T) when there
    /// is none.
    /// </summary>
    public static T ImportXMLDataInPlayingMode(string resPath)
    {
        TextAsset asset = Resources.Load<TextAsset>(resPath);
        if (asset == null)
            return default(T);
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
