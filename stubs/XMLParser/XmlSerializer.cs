// Stands in for the XMLParser library (XMLParser.Serialization): hands the work to System.Xml.Serialization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Sys = System.Xml.Serialization;

namespace XMLParser.Serialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class XmlRootAttribute : Attribute
    {
        public string ElementName;
        public XmlRootAttribute(string elementName) { ElementName = elementName; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class XmlElementAttribute : Attribute
    {
        public string ElementName;
        public XmlElementAttribute(string elementName) { ElementName = elementName; }
    }

    public class XmlSerializer
    {
        // Built once per type: each System serializer made with overrides emits a new assembly.
        static readonly Dictionary<Type, Sys.XmlSerializer> cache = new Dictionary<Type, Sys.XmlSerializer>();
        readonly Sys.XmlSerializer inner;

        public XmlSerializer(Type type)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(type, out inner))
                    cache[type] = inner = new Sys.XmlSerializer(type, Overrides(type));
            }
        }

        // This library's [XmlRoot] on the type and [XmlElement] on its public fields, as System's attributes.
        static Sys.XmlAttributeOverrides Overrides(Type type)
        {
            Sys.XmlAttributeOverrides overrides = new Sys.XmlAttributeOverrides();
            XmlRootAttribute root = type.GetCustomAttribute<XmlRootAttribute>();
            if (root != null)
                overrides.Add(type, new Sys.XmlAttributes { XmlRoot = new Sys.XmlRootAttribute(root.ElementName) });
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Sys.XmlAttributes attrs = new Sys.XmlAttributes();
                foreach (XmlElementAttribute element in field.GetCustomAttributes<XmlElementAttribute>())
                    attrs.XmlElements.Add(new Sys.XmlElementAttribute(element.ElementName));
                if (attrs.XmlElements.Count > 0)
                    overrides.Add(type, field.Name, attrs);
            }
            return overrides;
        }

        public object Deserialize(Stream stream) { return inner.Deserialize(stream); }

        public void Serialize(TextWriter writer, object o) { inner.Serialize(writer, o); }
    }
}
