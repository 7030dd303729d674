/*
 * Turns values into XML text inside an XmlDocument tree. Callers make a root element with
 * CreateRootNode, or a detached one with CreateElement, and then attach values as attributes
 * (Append) or child elements (AppendElement), plus a type-name attribute through AppendTypeInfo.
 * Each value passes through ToString, which first looks for a converter in a table copied per
 * instance from CoreTypeStringConverters and then falls back to enum, Type, Nullable and framework
 * XML serialization. Nodes are always created through the target element's OwnerDocument, so
 * everything appended belongs to that element's document.
 */
namespace Zenlelio.WELVIREL
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    using Zenlelio.WELVIREL.Reflection;

    public class XmlSerializer
    {
        /// <summary>
        /// Supplies the TypeNameResolver used wherever a Type is written out as a name.
        /// </summary>
        private readonly SerializationParameters _Parameters;
        private readonly IReadOnlyDictionary<Type, StringConverter> _StringConverter;

        #region Constructor(s)

        public XmlSerializer() : this(SerializationParameters.Default)
        {
        }

        public XmlSerializer(SerializationParameters parameters)
        {
            _Parameters = parameters;
            // Copies the entries of the shared converter table at construction, and ToString looks
            // converters up only in this copy.
            _StringConverter = new Dictionary<Type, StringConverter>(CoreTypeStringConverters.StringConverter);
        }

        #endregion Constructor(s)

        public SerializationParameters Parameters => _Parameters; 

        protected void AddAttribute(XmlElement e, string name, string value)
        {
            // Created from the element's own document because a node made by another XmlDocument
            // cannot be appended; appending a name that is already present replaces the earlier
            // attribute.
            XmlAttribute attribute = e.OwnerDocument.CreateAttribute(name);
            attribute.Value = value;
            e.Attributes.Append(attribute);
        }

        protected void AddElement(XmlElement e, string name, string value)
        {
            // Unlike attributes, a repeated name here adds another sibling element rather than
            // replacing the first.
            XmlElement element = e.OwnerDocument.CreateElement(name);
            element.InnerText = value;
            e.AppendChild(element);
        }

        #region Append methods

        public XmlElement AppendElement(XmlElement e, string name)
        {
            XmlElement element = e.OwnerDocument.CreateElement(name);
            e.AppendChild(element);
            return element;
        }

        public void Append<T>(XmlElement e, string name, T value)
        {
            // Conversion goes by the runtime type of value, so a null value throws before any
            // attribute is written.
            string str = ToString(value);
            AddAttribute(e, name, str);
        }

        public void Append(XmlElement e, string name, string value)
        {
            AddAttribute(e, name, value);
        }

        public void AppendElement<T>(XmlElement e, string name, T value)
        {
            string str = ToString(value);
            AddElement(e, name, str);
        }

        public void AppendElement<T>(XmlElement e, string name, IEnumerable<T> value)
        {
            // Writes one wrapper element named name with a child named e for each item, so two
            // items give name containing e and e; an empty sequence leaves the wrapper empty.
            XmlElement eChild = AppendElement(e, name);
            foreach (T t in value)
            {
                string str = ToString(t);
                AddElement(eChild, "e", str);
            }
        }

        public void AppendElement(XmlElement e, string name, string value)
        {
            AddElement(e, name, value);
        }

        #endregion Append methods

        public void AppendTypeInfo(XmlElement e, Type type)
        {
            // The attribute name comes from TypeAliasAttribute.XmlAttributeIdentifier, and its
            // value is the type name built with the resolver from the parameters.
            AddAttribute(e, TypeAliasAttribute.XmlAttributeIdentifier, TypeName.ToTypeName(type, _Parameters.TypeNameResolver));
        }

        public void AppendTypeInfo(XmlElement e, object o)
        {
            AppendTypeInfo(e, o.GetType());
        }

        #region Factory

        /// <summary>
        /// Shared by every instance and call; elements made here are never attached to it, yet
        /// their OwnerDocument still lets the Add methods create nodes for them.
        /// </summary>
        static readonly XmlDocument _DummyDocument = new XmlDocument();

        public static XmlElement CreateElement(string name)
            => _DummyDocument.CreateElement(name);

        public static XmlElement CreateRootNode(string nodeName, string attributeName, string attributeValue)
        {
            XmlElement e = CreateRootNode(nodeName);

            var attribute = e.OwnerDocument.CreateAttribute(attributeName);
            attribute.Value = attributeValue;
            e.Attributes.Append(attribute);

            return e;
        }

        public static XmlElement CreateRootNode(string nodeName)
        {
            // Each call gets a fresh document with an XML 1.0, UTF-8, standalone declaration, and
            // the returned root's OwnerDocument is the document a caller would save.
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            var e = doc.CreateElement(nodeName);

            doc.AppendChild(e);

            return e;
        }

        #endregion Factory

        #region Helper methods

        internal string ToString(object value)
        {
            // Uses the runtime type, so the generic type declared at the call site plays no part
            // in choosing a converter.
            return ToString(value.GetType(), value);
        }

        private string ToString(Type type, object value)
        {
            // Only an exact type match counts: a subclass of a registered type does not use that
            // converter and falls through to the checks below.
            if (_StringConverter.ContainsKey(type))
            {
                return _StringConverter[type].ToString(value);
            }
            else
            {
                if (type.IsEnum)
                {
                    return new CoreTypeStringConverters.EnumStringConverter(type).ToString(value);
                }
                else
                {
                    // Tested by assignability because the runtime type of a Type instance is a
                    // subclass of Type, not Type itself.
                    if (typeof(Type).IsAssignableFrom(type))
                    {
                        return TypeName.ToTypeName(value as Type, _Parameters.TypeNameResolver);
                    }
                    if (type.IsGenericType && (type.GetGenericTypeDefinition().Equals(typeof(Nullable<>))))
                    {
                        return ToString(Nullable.GetUnderlyingType(type), value);
                    }
                    else
                    {
                        if (type.IsSerializable)
                        {
                            // Framework XML serialization writes a whole XML text into the
                            // builder, and that text is stored as the attribute value or inner
                            // text, where the DOM escapes it.
                            StringBuilder sb = new StringBuilder();
                            var serializer = new System.Xml.Serialization.XmlSerializer(type);
                            using (XmlWriter writer = XmlWriter.Create(sb))
                            {
                                serializer.Serialize(writer, value);
                            }
                            return sb.ToString();
                        }
                        else
                        {
                            // Reached for types that have no converter and are neither enums,
                            // Type, Nullable nor marked serializable.
                            throw new ArgumentException("Type not supported or no matching StringConverter Plugin present!", nameof(value));
                        }
                    }
                }
            }
        }

        #endregion Helper methods
    }
}
