/*
 * Converts info objects to and from XML strings with XmlSerializer for the given type. Serialize
 * writes into a StringWriter without an XML declaration, and Deserialize parses such text back.
 * Both sides must use the same T.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SyleZo.Information
{
    /// <summary>
    /// 資訊物件與字串 (XML) 之間的轉換，供 UI 與桌面程式交換資料。
    /// </summary>
    public static class InfoUtility
    {
        /// <summary>
        /// 將物件序列化為字串。
        /// </summary>
        public static string Serialize<T>(T info)
        {
            // Leaving out the declaration keeps the StringWriter's UTF-16 encoding label out of
            // the text.
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (var writer = new StringWriter())
            {
                // The XmlWriter is disposed before ToString runs, so its buffered output is
                // flushed into the StringWriter first.
                using (var xmlWriter = XmlWriter.Create(writer, settings))
                {
                    new XmlSerializer(typeof(T)).Serialize(xmlWriter, info);
                }
                return writer.ToString();
            }
        }

        /// <summary>
        /// 將字串還原為物件。
        /// </summary>
        public static T Deserialize<T>(string text)
        {
            using (var reader = new StringReader(text))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
