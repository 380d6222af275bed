/*
 * Declares the id-and-load contract for loaded data classes, and reads an XML string into an
 * object with an XmlSerializer built for a runtime type.
 */
using System.IO;
using System.Xml.Serialization;

namespace MiscAndTools
{
    /// <summary>MyXml_IO 载入的数据类：Id 用作索引，OnLoad 在载入后调用</summary>
    public interface IAttributes
    {
        int Id { get; set; }

        void OnLoad();
    }

    public static class Helper
    {
        /// <summary>用XmlSerializer把xml文本反序列化为type类型</summary>
        public static T Deserialize<T>(System.Type type, string xmlText)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (StringReader reader = new StringReader(xmlText))
            {
                // The result is cast to T, which throws if the deserialized object is not a T.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
