using System.Xml;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Interface for XML serializable objects
    /// </summary>
    public interface IXMLSerializable
    {
        /// <summary>
        /// Serializes object data to the XML element
        /// </summary>
        /// <param name="e">Pointer to the XML Element</param>
        void SerializeData(XmlElement e, XmlSerializer serializer);
        
        /// <summary>
        /// Deserializes object data from the XML element
        /// </summary>
        /// <param name="e">Pointer to the XML Element</param>
        void DeserializeData(XmlElement e, XmlDeserializer deserializer);
    }
}
