/*
 * Streams XML element by element for reading and writing. The reader wraps an XmlReader, and its
 * root constructor moves to the named root element and passes that element's type, product and
 * version attributes to the deserializer. ReadElement and enumeration yield child readers over
 * ReadSubtree that share the parent's deserializer, parameters, stream and progress sink. The
 * writer mirrors this: the root writes the declaration and the root element with its attributes,
 * child writers share the same XmlWriter and open their element when constructed, and Dispose
 * closes what each opened. Attributes can only be read or written while positioned on an element
 * start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using log4net;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// The root instance owns the XmlReader built from the stream or node; each child instance
    /// wraps a subtree reader obtained from its parent.
    /// </summary>
    public class XmlElementStreamReader : IEnumerable<XmlElementStreamReader>, IDisposable
    {
        /// <summary>
        /// Kept only for progress reporting. It is null for node-based readers, so those never
        /// report progress.
        /// </summary>
        private readonly Stream _Stream;
        private readonly XmlReader _Reader;
        private readonly XmlDeserializer _Deserializer;
        private readonly DeserializationParameters _Parameters;
        private readonly bool _IsRoot;
        private readonly string _Root;
        private readonly string _RootAttribute;
        private readonly string _SourceProduct;
        private readonly Version _SourceVersion;
        private readonly IProgress<double> _Progress;

        private static readonly ILog Log = LogManager.GetLogger(typeof(XmlElementStreamReader));

        public XmlElementStreamReader(Stream stream, string root) : this(stream, root, DeserializationParameters.Default)
        {
        }

        public XmlElementStreamReader(Stream stream, string root, DeserializationParameters parameters)
            : this(stream, root, parameters, new Progress<double>())
        {
        }

        public XmlElementStreamReader(Stream stream, string root, IProgress<double> progress) : this(stream, root, DeserializationParameters.Default, progress)
        {
        }

        public XmlElementStreamReader(Stream stream, string root, DeserializationParameters parameters, IProgress<double> progress)
            : this(stream, root, new XmlDeserializer(parameters), parameters, progress)
        {
        }

        public XmlElementStreamReader(XmlNode node, string root) : this(node, root, DeserializationParameters.Default)
        {
        }

        public XmlElementStreamReader(XmlNode node, string root, DeserializationParameters parameters)
            : this(node, root, new XmlDeserializer(parameters), parameters)
        {
        }

        /// <summary>
        /// Stores the stream after chaining, because the private constructor it chains to does not
        /// take the stream.
        /// </summary>
        protected XmlElementStreamReader(Stream stream, string root, XmlDeserializer deserializer, DeserializationParameters parameters, IProgress<double> progress) : this(CreateReader(stream), root, deserializer, parameters, progress)
        {
            _Stream = stream;
        }

        protected XmlElementStreamReader(XmlNode node, string root, XmlDeserializer deserializer, DeserializationParameters parameters) : 
                    this(new XmlNodeReader(node), root, deserializer, parameters, new Progress<double>())
        {
        }

        /// <summary>
        /// A subtree reader starts before its first node, so this Read moves it onto the element
        /// start. Only then does Name give the element's name and do its attributes become
        /// readable.
        /// </summary>
        protected XmlElementStreamReader(XmlElementStreamReader parent, XmlReader reader)
        {
            _Stream = parent._Stream;
            _Reader = reader;
            _Deserializer = parent._Deserializer;
            _Parameters = parent._Parameters;
            _Reader.Read();
            _IsRoot = false;
            _Root = _Reader.Name;
            _RootAttribute = string.Empty;
            _SourceProduct = parent._SourceProduct;
            _SourceVersion = parent._SourceVersion;
            _Progress = parent._Progress;
        }

        private XmlElementStreamReader(XmlReader reader, string root, XmlDeserializer deserializer, DeserializationParameters parameters, IProgress<double> progress)
        {
            _Reader = reader;
            _Deserializer = deserializer;
            _Parameters = parameters;
            _IsRoot = true;
            _Root = root;
            // An empty root name skips positioning and leaves the attribute-derived fields null.
            if (!string.IsNullOrEmpty(_Root))
            {
                // If the root element is not found, the reader ends at the end of input and the
                // three attributes read as null.
                _Reader.ReadToFollowing(_Root);
                _RootAttribute = _Reader.GetAttribute("type");
                _SourceProduct = _Reader.GetAttribute("product");
                var v = _Reader.GetAttribute("version");
                _SourceVersion = v != null ? new Version(v) : new Version(0, 0, 0, 0);
                // Hands the source attributes to the deserializer, which all child readers share.
                _Deserializer.SetRootAttribute(_RootAttribute);
                _Deserializer.SetSourceProduct(_SourceProduct);
                _Deserializer.SetSourceVersion(_SourceVersion);
            }
            _Progress = progress;
        }

        public string Root => _Root;

        public string RootAttribute => _RootAttribute;

        protected bool IsRoot => _IsRoot;

        public string SourceProduct => _SourceProduct;

        public Version SourceVersion => _SourceVersion;

        public XmlDeserializer Deserializer => _Deserializer;

        /// <summary>
        /// Requires a seekable, non-empty stream, which keeps Length readable and the progress
        /// ratio free of division by zero.
        /// </summary>
        private bool HasProgress => _Stream != null && _Stream.CanSeek && _Stream.Length > 0;

        /// <summary>
        /// Advances one node. On a mismatch it returns null, but that node stays consumed, so the
        /// next call examines the following node.
        /// </summary>
        public XmlElementStreamReader ReadElement(string name)
        {
            if (_Reader.Read() && _Reader.NodeType == XmlNodeType.Element && _Reader.Name == name)
                return CreateInstance(_Reader.ReadSubtree());
            return null;
        }

        public string Get(string name, string defaultValue)
        {
            // Attributes are reachable only while positioned on an element start, i.e. before
            // reading its children or text.
            if (_Reader.NodeType != XmlNodeType.Element)
                throw new InvalidOperationException("Attributes have to be read at the beginning of a XmlElementStream.");
            var value = _Reader.GetAttribute(name);
            return value ?? defaultValue;
        }

        public T Get<T>(string name, T defaultValue)
        {
            // A missing attribute returns defaultValue without calling FromString.
            var value = Get(name, (string) null);
            return value != null ? _Deserializer.FromString(value, defaultValue) : defaultValue;
        }

        public string GetElement(string name, string defaultValue)
        {
            // Reads text only when the current node is an element with this name.
            if (_Reader.NodeType == XmlNodeType.Element && _Reader.Name == name)
                return _Reader.ReadString();
            return defaultValue;
        }

        public T GetElement<T>(string name, T defaultValue)
        {
            var value = GetElement(name, (string)null);
            return value != null ? _Deserializer.FromString(value, defaultValue) : defaultValue;
        }

        /// Read the content of the current element as base64 encoded binary data       
        public int ReadElementContentAsBase64(byte[] buffer, int offset, int numBytes)
        {
            return _Reader.ReadElementContentAsBase64(buffer, offset, numBytes);
        }

        public string GetFromCurrent(string defaultValue)
        {
            // For a child reader, _Root is its own element name, so this returns the text of the
            // element it wraps.
            return GetElement(_Root, defaultValue);
        }
        public T GetFromCurrent<T>(T defaultValue)
        {
            return GetElement(_Root, defaultValue);
        }

        public object GetObjectFromTypeInfo(params object[] args)
        {
            var type = GetTypeFromTypeInfo();
            if (type != null)
            {
                // args go to the constructor, so the resolved type needs a constructor matching
                // them; an unresolved type gives null.
                return Activator.CreateInstance(type, args);
            }
            return null;
        }

        public T GetObjectFromTypeInfo<T>(params object[] args) where T : class
        {
            return GetObjectFromTypeInfo(args) as T;
        }

        public Type GetTypeFromTypeInfo()
        {
            // Reads the same attribute name that XmlElementStreamWriter.AppendTypeInfo writes,
            // resolving it through the parameters' TypeResolver. A missing attribute passes null
            // to TryParse.
            var typeName = Get(Zenlelio.WELVIREL.Reflection.TypeAliasAttribute.XmlAttributeIdentifier, (string) null);
            
            if (Zenlelio.WELVIREL.Reflection.TypeName.TryParse(typeName, _Parameters.TypeResolver, out var t))
                return t;
            
            Log.Warn($"GetTypeFromTypeInfo(): Type {typeName} is not available, returning null");
            return null;
            
        }

        public XmlElement GetElement()
        {
            var document = new XmlDocument();
            // Loads from the reader's current position, consuming that element into a new
            // XmlDocument.
            document.Load(_Reader);
            return document.DocumentElement;
        }

        protected virtual XmlElementStreamReader CreateInstance(XmlReader reader)
        {
            // Subclasses override this to return their own reader type for child elements;
            // ReadElement and enumeration both go through it.
            return new XmlElementStreamReader(this, reader);
        }

        private static XmlReader CreateReader(Stream stream)
        {
            var settings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true,
                IgnoreComments = true,
                CloseInput = false
            };
            var reader = XmlReader.Create(stream, settings);
            ResetNormalization(reader);
            return reader;
        }

        // Fix according to https://blogs.msdn.microsoft.com/xmlteam/2009/05/26/saving-xml-documents-with-invalid-characters/
        //
        // Disable value normalization in ReadProperties, when it is read by XmlReader
        // The value "\u0031 &#xD; 2" will be normalized by XmlReader to "\u0031  2". 
        // Even after WriteString("\u0031 &#xD; 2"), it will be normalized to 
        // "&#xD;\u000a", which stands for "\u000d\u000a".
        // Setting the internal Normalization property to false can sometimes eliminate normalization.
        private static void ResetNormalization(XmlReader reader)
        {
            var normalizationProperty = reader.GetType().GetProperty("Normalization", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            // When the reader class has no writable bool Normalization property, only a debug
            // message is logged and reading continues with normalization unchanged.
            if (normalizationProperty != null && normalizationProperty.CanWrite && normalizationProperty.PropertyType == typeof(bool))
            {
                normalizationProperty.GetSetMethod(true).Invoke(reader, new object[] { false });
            }
            else
            {
                Log.Debug($"Normalization Property of XmlReader ({reader.GetType().FullName}) could not be set");
            }
        }

        #region IEnumerable<XmlElementStreamReader> Members

        public IEnumerator<XmlElementStreamReader> GetEnumerator()
        {
            // Yields child elements in order; the first node that is not an element, such as the
            // parent's end tag, ends the enumeration.
            while (_Reader.Read())
            {
                if (_Reader.NodeType != XmlNodeType.Element)
                    break;
                // The child is disposed when the consumer asks for the next item, which closes its
                // subtree reader. That leaves _Reader on the child's end tag, so the next Read
                // lands on the following sibling.
                using (var reader = CreateInstance(_Reader.ReadSubtree()))
                {
                    yield return reader;
                    // Reports the fraction of the stream consumed, e.g. Position 512 of Length
                    // 2048 reports 0.25. XmlReader buffers ahead, so Position can run ahead of the
                    // element just parsed.
                    if(HasProgress)
                        _Progress.Report((double)_Stream.Position / _Stream.Length);
                }
            }
        }

        #endregion

        #region IEnumerable Members

        [ExcludeFromCodeCoverage]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // For a child reader this disposes its subtree reader. A stream passed in stays open
            // because CloseInput is false.
            _Reader?.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// The root instance creates the XmlWriter; each child shares it and opens its own element at
    /// construction.
    /// </summary>
    public class XmlElementStreamWriter : IDisposable
    {
        private readonly XmlWriter _Writer;
        private readonly XmlSerializer _Serializer;
        private readonly SerializationParameters _Parameters;
        private readonly bool _IsRoot;
        private readonly string _Root;
        /// <summary>
        /// Makes Dispose run only once, so an element is never closed twice.
        /// </summary>
        private bool _IsDisposed;

        public XmlElementStreamWriter(Stream stream, string root) : this(stream, root, SerializationParameters.Default)
        {
        }

        public XmlElementStreamWriter(Stream stream, string root, SerializationParameters parameters)
            : this(stream, root, string.Empty, parameters)
        {
        }

        public XmlElementStreamWriter(Stream stream, string root, string rootAttribute) : this(stream, root, rootAttribute, SerializationParameters.Default)
        {
        }

        public XmlElementStreamWriter(Stream stream, string root, string rootAttribute, SerializationParameters parameters)
            : this(stream, root, rootAttribute, new XmlSerializer(parameters), parameters)
        {
        }

        protected XmlElementStreamWriter(Stream stream, string root, string rootAttribute, XmlSerializer serializer, SerializationParameters parameters)
        {
            // Writes UTF-8 without indentation. CloseOutput false leaves the caller's stream open
            // after the writer is disposed.
            var settings = new XmlWriterSettings { Indent = false, Encoding = Encoding.UTF8, CloseOutput = false };
            _Writer = XmlWriter.Create(stream, settings);
            _Serializer = serializer;
            _Parameters = parameters;
            _IsRoot = true;
            _Root = root;
            // Writes the XML declaration with standalone set to yes.
            _Writer.WriteStartDocument(true);
            if (!string.IsNullOrEmpty(_Root))
            {
                _Writer.WriteStartElement(_Root);
                if (!string.IsNullOrEmpty(rootAttribute))
                    _Writer.WriteAttributeString("type", rootAttribute);
                _Writer.WriteAttributeString("product", VersionInfo.ApplicationName);
                // Writes four version components, which the reader parses back into SourceVersion.
                _Writer.WriteAttributeString("version", VersionInfo.ApplicationVersion.ToString(4));
            }
        }

        /// <summary>
        /// Opens the element at once on the shared writer. A child must therefore be disposed
        /// before the parent writes anything else, or that output lands inside the child.
        /// </summary>
        protected XmlElementStreamWriter(XmlElementStreamWriter parent, string root)
        {
            _Writer = parent._Writer;
            _Serializer = parent._Serializer;
            _Parameters = parent._Parameters;
            _IsRoot = false;
            _Root = root;
            _Writer.WriteStartElement(_Root);
        }

        public string Root => _Root;

        public XmlSerializer Serializer => _Serializer;

        protected bool IsRoot => _IsRoot;

        public XmlElementStreamWriter WriteElement(string name)
        {
            return CreateInstance(name);
        }

        public void Append(string name, string value)
        {
            // Legal only right after an element start, before any text or child element has been
            // written.
            if (_Writer.WriteState != WriteState.Element)
                throw new InvalidOperationException("Attributes have to be written at the beginning of a XmlElementStream.");
            _Writer.WriteAttributeString(name, value);
        }

        public void Append<T>(string name, T value)
        {
            // The shared serializer converts the value to text before it is written as an
            // attribute.
            var serialized = _Serializer.ToString(value);
            Append(name, serialized);
        }

        public void AppendElement(string name, string value)
        {
            _Writer.WriteElementString(name, value);
        }

        public void AppendElement<T>(string name, T value)
        {
            var serialized = _Serializer.ToString(value);
            AppendElement(name, serialized);
        }

        /// Writes the given binary data base64 encoded.
        public void WriteBase64(byte[] buffer, int offset, int numBytes)
        {
            _Writer.WriteBase64(buffer, offset, numBytes);
        }

        public void AppendToCurrent(string value)
        {
            // Writing text ends the attribute phase, so Append throws after this.
            _Writer.WriteString(value);
        }

        public void AppendToCurrent<T>(T value)
        {
            var serialized = _Serializer.ToString(value);
            AppendToCurrent(serialized);
        }

        public void AppendTypeInfo(object o)
        {
            // Records the object's runtime class through the parameters' TypeNameResolver, under
            // the attribute name that GetTypeFromTypeInfo reads.
            Append(Zenlelio.WELVIREL.Reflection.TypeAliasAttribute.XmlAttributeIdentifier, Zenlelio.WELVIREL.Reflection.TypeName.ToTypeName(o.GetType(), _Parameters.TypeNameResolver));
        }

        public void AppendElement(XmlElement element)
        {
            // Copies the whole element subtree into the output at the current position.
            element.WriteTo(_Writer);
        }

        protected virtual XmlElementStreamWriter CreateInstance(string root)
        {
            // Subclasses override this to return their own writer type for child elements.
            return new XmlElementStreamWriter(this, root);
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (!_IsDisposed)
            {
                // Closes the element opened at construction; a root with an empty name opened
                // none.
                if (!string.IsNullOrEmpty(_Root))
                    _Writer.WriteEndElement();
                if (_IsRoot)
                {
                    // The root also closes any elements still open, then flushes and disposes the
                    // shared writer. Children leave the writer open for their parent.
                    _Writer.WriteEndDocument();
                    _Writer.Flush();
                    _Writer?.Dispose();
                }
                _IsDisposed = true;
            }
        }

        #endregion
    }
}
