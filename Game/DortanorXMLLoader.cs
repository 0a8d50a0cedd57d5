/*
 * Reads and writes arrays of records as XML wrapped in DortanorXMLListInfo. The path overload
 * loads bytes either through Resources or from disk, then passes them through the byte and stream
 * overloads to XmlSerializer. Save writes the same wrapper shape, so a saved file can be loaded
 * back with the same type.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Xml.Serialization;
using Object = UnityEngine.Object;

/// <summary>
/// Xml读写管理
/// </summary>
public class DortanorXMLLoader : DortanorInstanceEasy<DortanorXMLLoader>
{
    public T[] Load<T>(string filename, bool isResources = true)
    {
        if (isResources)
        {
            // Resources paths are relative to a Resources folder and carry no extension.
            TextAsset ta = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
            if (ta != null)
            {            
                return Load<T>(ta.bytes);
            }

            DortanorLog.Error("未能找到文件 " + Application.dataPath + "/Resources/" + filename);
        }
        else 
        {
            // Disk paths get .xml appended here, matching what Save writes.
            filename = filename + ".xml";
            if (File.Exists(filename)) 
            {
                FileStream fs = new FileStream(filename, FileMode.Open); 
                fs.Seek(0, SeekOrigin.Begin); 
                byte[] byt = new byte[fs.Length]; 
                fs.Read(byt,0,byt.Length); 
                fs.Close(); 
                return Load<T>(byt); 
            }

            DortanorLog.Error("未能找到 File 文件 " + filename);
        }

        // Both failure branches log an error and end here, returning null.
        return default(T[]);
    }

    public T[] Load<T>(byte[] bytes)
    {
        MemoryStream ms = new MemoryStream(bytes);
        T[] loaderInfo = Load<T>(ms);
        ms.Close();
        return loaderInfo;
    }

    public T[] Load<T>(MemoryStream ms)
    {
        // 加载
        XmlSerializer deserializer = new XmlSerializer(typeof(DortanorXMLListInfo<T>));
        if (deserializer == null)
        {
            DortanorLog.Error( "未能创建deserializer");
            return default(T[]);
        }

        if (ms == null)
        {
            DortanorLog.Error( "未能创建memory stream");
            return default(T[]);
        }

        // Expects an <items> root with <item> children, as declared on DortanorXMLListInfo. A file
        // with no items gives a null or empty array.
        DortanorXMLListInfo<T> loderInfo = (DortanorXMLListInfo<T>)deserializer.Deserialize(ms);
        return loderInfo.Items;
    }

    public void Save<T>(DortanorXMLListInfo<T> listInfo, string filePath, bool isResources = true)
    {
        // 保存
        XmlSerializer serializer = new XmlSerializer(typeof(DortanorXMLListInfo<T>));
        // With isResources the file goes into the Resources folder under Application.dataPath,
        // where the resources branch of Load finds it by the same name.
        if (isResources)
            filePath = Application.dataPath + "/Resources/" + filePath;
        filePath += ".xml";
        DortanorLog.Log("---" + filePath);
        // FileMode.Create overwrites any existing file.
        FileStream file = new FileStream(filePath, FileMode.Create);
        StreamWriter stream = new StreamWriter(file, Encoding.UTF8);
        serializer.Serialize(stream, listInfo);
        stream.Flush();
        stream.Close();
        file.Close();

        DortanorLog.Log("文件已经保存", filePath);
    }
}




/// <summary>
/// xml中的列表类
/// </summary>
[Serializable]
[XmlRoot("items")]
public class DortanorXMLListInfo<T>
{
    /// <summary>
    /// XmlElement on the array writes each entry as an item element directly under items, with no
    /// extra wrapper element.
    /// </summary>
    [XmlElement("item")]
    public T[] Items;
}
