using System.Xml;

namespace Zenlelio.WELVIREL
{
    public static class XmlSerializationHelper
    {
        /// <summary>
        /// Fills target with the state of source by serializing source to XML and deserializing
        /// the result into target.
        /// </summary>
        public static void CloneByXml<T>(T target, T source) where T : IXMLSerializable
        {
            XmlElement e = XmlSerializer.CreateRootNode("Clone");
            source.SerializeData(e, new XmlSerializer());
            target.DeserializeData(e, new XmlDeserializer());
        }
    }
}
