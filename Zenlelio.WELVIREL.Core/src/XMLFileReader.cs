using System;
using System.IO;
using System.Xml;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// reader for xml files
    /// </summary>
    public class XMLFileReader : XMLFile
    {
        #region Private Fields

        private XmlDeserializer _Deserializer;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileReader"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="rootNode">The root node.</param>
        public XMLFileReader(string fileName, string rootNode) : this(fileName, rootNode, DeserializationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileReader"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <since>3.1.2</since>
        public XMLFileReader(string fileName, string rootNode, DeserializationParameters parameters)
            : base(fileName, FileMode.Open, FileAccess.Read)
        {
            this.Initialize(rootNode, parameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileReader"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rootNode">The root node.</param>
        public XMLFileReader(Stream stream, string rootNode) : this(stream, rootNode, DeserializationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLFileReader"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <since>3.1.2</since>
        public XMLFileReader(Stream stream, string rootNode, DeserializationParameters parameters) : base(stream)
        {
            this.Initialize(rootNode, parameters);
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets the deserializer which is attached to reader, writer created it.
        /// </summary>
        /// <value>
        /// The deserializer.
        /// </value>
        /// <since>3.1.2</since>
        public XmlDeserializer Deserializer
        {
            get
            {
                return this._Deserializer;
            }
        }

        /// <summary>
        /// Gets the root attribute.
        /// </summary>
        /// <value>
        /// The root attribute.
        /// </value>
        public string RootAttribute
        {
            get
            {
                return this.RootNode.GetAttribute("type");
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void Initialize(string rootNode, DeserializationParameters parameters)
        {
            _Deserializer = new XmlDeserializer(parameters);
            XmlTextReader xmlReader = null;

            try
            {
                xmlReader = new XmlTextReader(this._Stream);
                this._Document = new XmlDocument();

                this._Document.Load(xmlReader);

                this._Root = this._Document[rootNode];

                if (this._Root != null)
                {
                    if (!Version.TryParse(this._Root.GetAttribute("version"), out Version version))
                    {
                        version = new Version(0, 0, 0, 0);
                    }

                    _Deserializer.SetSourceVersion(version);

                    this._Deserializer.SetRootAttribute(this._Root.GetAttribute("type"));
                    this._Deserializer.SetSourceProduct(this._Root.GetAttribute("product"));
                }
            }
            finally
            {
                // Closing the text reader also closes its stream, so a stream the caller supplied
                // is left open, as XMLFile promises.
                if (xmlReader != null && this._IsStreamOwner)
                {
                    xmlReader.Close();
                }
            }
        }

        #endregion Private Methods
    }
}
