using System;
using System.IO;
using log4net;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Zenlelio.WELVIREL.Reflection;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    ///   This class serves as deserializer that deserializes a Xml element to value if possible.
    /// </summary>
    public class XmlDeserializer
    {
        #region Protected Fields

        /// <summary>
        ///   The log.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger(typeof(XmlDeserializer));

        #endregion Protected Fields

        #region Private Fields

        private readonly DeserializationParameters _Parameters;

        private readonly IReadOnlyDictionary<Type, StringConverter> _StringConverter;

        private string _RootAttribute;

        private string _SourceProduct;

        private Version _SourceVersion;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="T:Zenlelio.WELVIREL.XmlDeserializer" /> class.
        /// </summary>
        public XmlDeserializer() : this(DeserializationParameters.Default)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="T:Zenlelio.WELVIREL.XmlDeserializer" /> class.
        /// </summary>
        /// <param name="parameters">
        ///   The parameters.
        /// </param>
        /// <since>3.1.2</since>
        public XmlDeserializer(DeserializationParameters parameters)
        {
            _Parameters = parameters;
            this._StringConverter = new Dictionary<Type, StringConverter>(CoreTypeStringConverters.StringConverter);
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        ///   Gets the parameters.
        /// </summary>
        /// <value>
        ///   The parameters.
        /// </value>
        /// <since>3.1.2</since>
        public DeserializationParameters Parameters
        {
            get
            {
                return _Parameters;
            }
        }

        /// <summary>
        ///   Gets the root attribute.
        /// </summary>
        /// <value>
        ///   The root attribute.
        /// </value>
        public string RootAttribute
        {
            get
            {
                return _RootAttribute;
            }
        }

        /// <summary>
        ///   Gets the source product.
        /// </summary>
        /// <value>
        ///   The source product.
        /// </value>
        /// <since>3.1.2</since>
        public string SourceProduct
        {
            get
            {
                return _SourceProduct;
            }
        }

        /// <summary>
        ///   Gets the source version.
        /// </summary>
        /// <value>
        ///   The source version.
        /// </value>
        /// <since>3.1.2</since>
        public Version SourceVersion
        {
            get
            {
                return _SourceVersion;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        ///   Gets the attribute.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="name">The name.</param>
        /// <returns>inner text of the attribute <see name="name"/></returns>
        protected string Attribute(XmlElement e, string name)
        {
            XmlAttribute attrib = (e != null) ? e.Attributes[name] : null;

            if (attrib == null)
            {
                return null;
            }

            return attrib.Value;
        }

        /// <summary>
        ///   Gets the element.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="name">The name.</param>
        /// <returns>inner text of the child element of <paramref name="e" /> </returns>
        protected string Element(XmlElement e, string name)
        {
            XmlElement elem = (e != null) ? e[name] : null;

            if (elem == null)
            {
                return null;
            }

            return elem.InnerText;
        }

        #endregion Protected Methods

        #region Internal Methods

        /// <summary>
        ///   Sets the root attribute.
        /// </summary>
        /// <param name="rootAttribute">The root attribute.</param>
        internal void SetRootAttribute(string rootAttribute)
        {
            _RootAttribute = rootAttribute;
        }

        /// <summary>
        ///   Sets the source product.
        /// </summary>
        /// <param name="sourceProduct">The source product.</param>
        internal void SetSourceProduct(string sourceProduct)
        {
            _SourceProduct = sourceProduct;
        }

        /// <summary>
        ///   Sets the source version.
        /// </summary>
        /// <param name="sourceVersion">The source version.</param>
        internal void SetSourceVersion(Version sourceVersion)
        {
            _SourceVersion = sourceVersion;
        }

        #endregion Internal Methods

        #region Public Methods

        /// <summary>
        ///   Gets the specified value.
        /// </summary>
        /// <typeparam name="T">
        ///   Type of return value
        /// </typeparam>
        /// <param name="e">
        ///   Xml Element to read from
        /// </param>
        /// <param name="name">
        ///   name of the attribute
        /// </param>
        /// <param name="defaultValue">
        ///   Value, which is returned if no value was found
        /// </param>
        /// <returns>
        ///   inner text of the attribute with the specified <paramref name="name" /> or <paramref name="defaultValue" />.
        /// </returns>
        public T Get<T>(XmlElement e, string name, T defaultValue)
        {
            string str = this.Attribute(e, name);

            if (str != null)
            {
                return this.FromString<T>(str, defaultValue);
            }

            return defaultValue;
        }

        /// <summary>
        ///   Gets the specified value.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="name">
        ///   The name.
        /// </param>
        /// <param name="defaultValue">
        ///   Value, which is returned if no value was found
        /// </param>
        /// <returns>value read</returns>
        public string Get(XmlElement e, string name, string defaultValue)
        {
            string str = this.Attribute(e, name);

            if (str != null)
            {
                return str;
            }

            return defaultValue;
        }

        /// <summary>
        ///   Gets the element.
        /// </summary>
        /// <typeparam name="T">
        ///   Type of return value
        /// </typeparam>
        /// <param name="e">
        ///   The e.
        /// </param>
        /// <param name="name">
        ///   The name.
        /// </param>
        /// <param name="defaultValue">
        ///   Value, which is returned if no value was found
        /// </param>
        /// <returns>
        ///   inner text of the child element with the specified <paramref name="name" /> of element <paramref name="e" /> or  <paramref name="defaultValue" />
        /// </returns>
        public T GetElement<T>(XmlElement e, string name, T defaultValue)
        {
            string str = this.Element(e, name);

            if (str != null)
            {
                return this.FromString<T>(str, defaultValue);
            }

            return defaultValue;
        }

        /// <summary>
        ///   Gets list.
        /// </summary>
        /// <typeparam name="T">
        ///   type of stored items
        /// </typeparam>
        /// <param name="e">
        ///   The root element.
        /// </param>
        /// <param name="name">
        ///   name of the array containing
        /// </param>
        /// <param name="defaultValue">
        ///   Value, which is returned if no value was found
        /// </param>
        /// <returns>
        ///   inner texts of the founded child nodes of child element with the specified <paramref name="name" /> of element <paramref name="e" /> or
        ///   <paramref name="defaultValue" />.
        /// </returns>
        public IEnumerable<T> GetElement<T>(XmlElement e, string name, IEnumerable<T> defaultValue)
        {
            XmlElement root = e[name];

            if (root != null)
            {
                List<T> values = new List<T>();
                foreach (XmlNode childNode in root.ChildNodes)
                {
                    if (childNode is XmlElement childElem)
                    {
                        values.Add(this.FromString(childElem.InnerText, default(T)));
                    }
                }
                return values;
            }

            return defaultValue;
        }

        /// <summary>
        ///   Gets the element.
        /// </summary>
        /// <typeparam name="T">
        ///   Type of return value
        /// </typeparam>
        /// <param name="e">
        ///   Root Element to read from
        /// </param>
        /// <param name="name">
        ///   The name.
        /// </param>
        /// <param name="defaultValue">
        ///   Value, which is returned if no value was found
        /// </param>
        /// <returns>
        ///   inner text of the child element with the specified <paramref name="name" /> of element <paramref name="e" /> or  <paramref name="defaultValue" />
        /// </returns>
        public string GetElement(XmlElement e, string name, string defaultValue)
        {
            string str = this.Element(e, name);

            if (str != null)
            {
                return str;
            }

            return defaultValue;
        }

        /// <summary>
        ///   Gets the paramter.
        /// </summary>
        /// <typeparam name="T">
        ///   Type of return value
        /// </typeparam>
        /// <param name="e">
        ///   Xml Element to read from
        /// </param>
        /// <param name="name">
        ///   name of the element with a child element "Value"
        /// </param>
        /// <param name="defaultValue">
        ///   Value, which is returned if no value was found
        /// </param>
        /// <returns>
        ///   inner text of the child element named "Value" of the child element with the specified <paramref name="name" /> of element <paramref name="e" /> or
        ///   <paramref name="defaultValue" />.
        /// </returns>
        public T GetParamter<T>(XmlElement e, string name, T defaultValue)
        {
            XmlElement param = (e != null) ? e[name] : null;
            if (param != null)
            {
                string s = this.Element(param, "Value");
                if (s != null)
                {
                    return this.FromString<T>(s, defaultValue);
                }
            }

            return defaultValue;
        }

        /// <summary>
        ///   Gets a object as the type in the TypInfo of a xml node.
        /// </summary>
        /// <param name="e">The element.</param>
        /// <param name="args">parameters for the ctor</param>
        /// <returns>
        ///   A instance of the type read from TypeInfo
        /// </returns>
        public object GetObjectFromTypeInfo(XmlElement e, params object[] args)
        {
            Type type = this.GetTypeFromTypeInfo(e);

            if (type != null)
            {
                return Activator.CreateInstance(type, args);
            }

            return null;
        }

        /// <summary>
        /// Gets a object of type T as the type in the TypInfo of a xml node.
        /// </summary>
        /// <typeparam name="T">return type</typeparam>
        /// <param name="e">The element.</param>
        /// <param name="args">parameters for the ctor</param>
        /// <returns>
        ///   A instance of the type read from TypeInfo
        /// </returns>
        public T GetObjectFromTypeInfo<T>(XmlElement e, params object[] args) where T : class
        {
            return this.GetObjectFromTypeInfo(e, args) as T;
        }

        /// <summary>
        ///   Gets a Type Object of a xml node.
        /// </summary>
        /// <param name="e">The element.</param>
        /// <returns>
        ///   A type object as described in the TypeInfo of the element
        /// </returns>
        public Type GetTypeFromTypeInfo(XmlElement e)
        {
            string typeName = this.Attribute(e, TypeAliasAttribute.XmlAttributeIdentifier);
            Type type;

            if (TypeName.TryParse(typeName, this._Parameters.TypeResolver, out type))
            {
                return type;
            }
            else
            {
                Log.Warn($"GetTypeFromTypeInfo(): Type {typeName} is not available, returning null");
                return null;
            }
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        ///   Converts a string to a value.
        /// </summary>
        /// <typeparam name="T">
        /// </typeparam>
        /// <param name="str">
        ///   string to convert
        /// </param>
        /// <param name="defaultValue">
        ///   returnvalue on error
        /// </param>
        /// <returns>
        ///   converted value or <paramref name="defaultValue" /> on error
        /// </returns>
        internal T FromString<T>(string str, T defaultValue)
        {
            return (T)this.FromString(str, defaultValue == null ? typeof(T) : defaultValue.GetType(), defaultValue);
        }

        internal object FromString(string str, Type type, object defaultValue)
        {
            if (this._StringConverter.ContainsKey(type))
            {
                try
                {
                    object value = this._StringConverter[type].FromString(str);

                    if (!type.IsValueType && value == null)
                    {
                        value = defaultValue;
                    }

                    return value;
                }
                catch
                {
                    return defaultValue;
                }
            }
            else if (type.IsEnum)
            {
                try
                {
                    return new CoreTypeStringConverters.EnumStringConverter(type).FromString(str);
                }
                catch
                {
                    return defaultValue;
                }
            }

            else if (typeof(Type).IsAssignableFrom(type))
            {
                if (TypeName.TryParse(str, this._Parameters.TypeResolver, out Type resolvedType))
                {
                    return resolvedType;
                }
                else
                {
                    return defaultValue;
                }

            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                try
                {
                    object value = this.FromString(str, Nullable.GetUnderlyingType(type), null);

                    if (value != null)
                    {
                        return Activator.CreateInstance(type, new[] { value });
                    }

                    return defaultValue;
                }
                catch
                {
                    return defaultValue;
                }
            }
            else if (type.IsSerializable)
            {
                try
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
                    return serializer.Deserialize(new StringReader(str));
                }
                catch
                {
                    return defaultValue;
                }
            }

            throw new ArgumentException("Type not supported or no matching StringConverter Plugin present!", "value");
        }

        #endregion Internal Methods
    }
}
