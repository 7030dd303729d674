using System.Linq;
using System.Reflection;
using System.Xml;

namespace Zenlelio.WELVIREL.Expressions.Extensions
{
    /// <summary>
    /// Writes a field or property as its declaring type plus its name, and finds it again from
    /// those.
    /// </summary>
    public class SerializableMemberInfo
    {
        private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private readonly MemberInfo _Member;

        public SerializableMemberInfo(MemberInfo member)
        {
            _Member = member;
        }

        public void SerializeData(XmlElement e, XmlSerializer serializer)
        {
            serializer.AppendTypeInfo(e, _Member.DeclaringType);
            serializer.Append(e, "Name", _Member.Name);
        }

        /// <summary>
        /// Returns null when the type or the member is not found.
        /// </summary>
        public static MemberInfo Deserialize(XmlElement e, XmlDeserializer deserializer)
        {
            var type = deserializer.GetTypeFromTypeInfo(e);
            var name = deserializer.Get<string>(e, "Name", null);

            return type?.GetMember(name, AllMembers).FirstOrDefault();
        }
    }
}
