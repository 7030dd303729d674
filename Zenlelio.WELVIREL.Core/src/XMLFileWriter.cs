using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// writer for xml files
    /// </summary>
    public class XMLFileWriter : XMLFile
    {
        #region Private Fields

        private bool _Disposed;

        private XmlSerializer _Serializer;

        private long _Start;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="rootNode">The root node.</param>
        public XMLFileWriter(string fileName, string rootNode)
            : this(fileName, rootNode, String.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="rootAttrib">The root attrib.</param>
        public XMLFileWriter(string fileName, string rootNode, string rootAttrib) : this(fileName, rootNode, rootAttrib, SerializationParameters.Default)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="parameters">The parameters.</param>
        /// <since>3.1.2</since>
        public XMLFileWriter(string fileName, string rootNode, SerializationParameters parameters)
            : this(fileName, rootNode, String.Empty, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="rootAttrib">The root attrib.</param>
        /// <param name="parameters">The parameters.</param>
        /// <since>3.1.2</since>
        public XMLFileWriter(string fileName, string rootNode, string rootAttrib, SerializationParameters parameters) : base(fileName, FileMode.Create, FileAccess.ReadWrite)
        {
            this.Initialize(rootNode, rootAttrib, parameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter" /> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rootNode">The root node.</param>
        public XMLFileWriter(Stream stream, string rootNode) : this(stream, rootNode, String.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter" /> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="rootAttrib">The root attrib.</param>
        public XMLFileWriter(Stream stream, string rootNode, string rootAttrib) : this(stream, rootNode, rootAttrib, SerializationParameters.Default)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter" /> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="parameters">The parameters.</param>
        /// <since>3.1.2</since>
        public XMLFileWriter(Stream stream, string rootNode, SerializationParameters parameters)
            : this(stream, rootNode, String.Empty, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileWriter"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="rootAttrib">The root attrib.</param>
        /// <param name="parameters">The parameters.</param>
        /// <since>3.1.2</since>
        public XMLFileWriter(Stream stream, string rootNode, string rootAttrib, SerializationParameters parameters)
            : base(stream)
        {
            this.Initialize(rootNode, rootAttrib, parameters);
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!this._Disposed)
            {
                if (disposing)
                {
                    this.Flush();
                }

                this._Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Public Properties

        /// <summary>
        /// Gets the serializer associated with the document.
        /// </summary>
        public XmlSerializer Serializer
        {
            get
            {
                return this._Serializer;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Flushes the xml file to the stream.
        /// </summary>
        public void Flush()
        {
            if ((this._Stream != null) && (this._Document != null))
            {
                // Each flush writes the whole document, so it replaces what an earlier flush wrote.
                if (this._Start >= 0)
                {
                    this._Stream.Position = this._Start;
                    this._Stream.SetLength(this._Start);
                }
                XmlTextWriter writer = new XmlTextWriter(this._Stream, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                this._Document.WriteContentTo(writer);
                writer.Flush();
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void Initialize(string rootNode, string rootAttrib, SerializationParameters parameters)
        {
            this._Serializer = new XmlSerializer(parameters);
            this._Start = this._Stream.CanSeek ? this._Stream.Position : -1;
            this._Document = new XmlDocument();
            this._Document.AppendChild(this._Document.CreateXmlDeclaration("1.0", "UTF-8", "yes"));

            this._Root = this._Document.CreateElement(rootNode);

            if (rootAttrib != String.Empty)
            {
                XmlAttribute type = this._Root.OwnerDocument.CreateAttribute("type");
                type.Value = rootAttrib;
                this._Root.Attributes.Append(type);
            }
            XmlAttribute product = this._Root.OwnerDocument.CreateAttribute("product");
            product.Value = VersionInfo.ApplicationName;
            this._Root.Attributes.Append(product);

            XmlAttribute version = this._Root.OwnerDocument.CreateAttribute("version");
            version.Value = VersionInfo.ApplicationVersion.ToString(4);
            this._Root.Attributes.Append(version);

            this._Document.AppendChild(this._Root);
        }

        #endregion Private Methods
    }
}
