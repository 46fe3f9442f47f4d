/*
 * Deserializes an XML string into a T with a new XmlSerializer for that type; malformed XML throws
 * rather than returning null.
 */
namespace VELRALIX.Client.Xml
{
    using System.IO;
    using System.Xml.Serialization;

    public static class XmlOperation
    {
        public static T GetDeserialized<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
