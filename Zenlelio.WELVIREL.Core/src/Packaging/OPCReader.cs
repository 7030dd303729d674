/*
 * Reads parts from an Open Packaging Conventions package opened read-only over a caller's stream.
 * Content is addressed either by a (name, category) pair, which the selector passed to the
 * constructor turns into a part URI, or directly by URI. Each read opens the part stream, hands it
 * to a caller's delegate and closes it afterwards. ReadContents lazily yields package-level
 * relationship targets, wrapped so that reading them goes back through the same Read routine.
 * After Dispose the package field is null, so any further call fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Web;

namespace Zenlelio.WELVIREL.Packaging
{
    /// <summary>
    /// An OPC reader class that targets at the System.IO.Packaging assembly. 
    /// </summary>
    public class OPCReader : PackageReader
    {
        #region Fields

        private Package _Package;
        private Func<string, string, Uri> _UriSelector;

        #endregion

        #region Constructor
        
        public OPCReader(Stream stream, Func<string,string,Uri> uriSelector)
        {
            _Package = Package.Open(stream, FileMode.Open, FileAccess.Read);
            _UriSelector = uriSelector;
        }

        #endregion

        #region IDisposable

        public override void Dispose()
        {
            IDisposable disposable = _Package;

            // Clearing the field before disposing makes a second Dispose leave the package alone.
            _Package = null;
            if (disposable != null)
                disposable.Dispose();

            base.Dispose();
        }

        #endregion

        #region Properties

        #region Modified

        public override DateTime Modified
        {
            // An unset modification date comes back as DateTime.MinValue instead of null.
            get { return _Package.PackageProperties.Modified.GetValueOrDefault(DateTime.MinValue); }
        }

        #endregion

        #endregion

        #region PackageReader

        private class OPCContent : IContent
        {
            public OPCContent(Uri uri)
            {
                Uri = uri;
            }

            #region Properties

            #region Name

            public Uri Uri { get; private set; }
            /// <summary>
            /// Undoes URL encoding of the part URI, so "/data/my%20file.xml" gives "/data/my
            /// file.xml".
            /// </summary>
            public string Name { get { return HttpUtility.UrlDecode(Uri.OriginalString);  } }

            #endregion

            public Action<Uri, StreamDelegate> ReadContentAction { get; set; }

            #endregion

            #region Methods

            public void Read(StreamDelegate read)
            {
                // ReadContentAction must be set first; ReadContents always sets it.
                ReadContentAction(Uri, read);
            }

            #endregion
        }

        #region Methods

        public override void ReadContent(string name, string category, StreamDelegate read)
        {
            Read(_UriSelector(name,category), read);
        }

        /// <summary>
        /// Takes a ready part URI and skips the selector.
        /// </summary>
        public void ReadContent(Uri targetUri, StreamDelegate read)
        {
            Read(targetUri, read);
        }

        public override IEnumerable<IContent> ReadContents(string relationShipType)
        {
            // Runs lazily on enumeration, and relationships whose target part is absent are
            // skipped rather than failing.
            foreach (PackageRelationship relationShip in _Package.GetRelationshipsByType(relationShipType))
            {
                if (_Package.PartExists(relationShip.TargetUri))
                {
                    yield return new OPCContent(relationShip.TargetUri)
                           {
                               ReadContentAction = (uri, read) => Read(uri, read)
                           };
                }
            }
        }

        public override bool ContentExists(string name, string category)
        {
            return _Package.PartExists(_UriSelector(name, category));
        }

        public override string ReadCategory()
        {
            return _Package.PackageProperties.Category;
        }

        #region ReadVersion

        public override Version ReadVersion()
        {
            Version version;
            // A missing or unparseable version yields Version 0.0.
            if (!Version.TryParse(_Package.PackageProperties.Version, out version))
                version = new Version();
            return version;
        }

        #endregion

        #endregion

        #endregion

        #region OPC

        #region Methods

        /// <summary>
        /// Method to read a part of the stored data. 
        /// It first opens a stream on the part referenced by the uri and 
        /// then invokes the delegate assigned with for the reading progress.
        /// </summary>
        private PackagePart Read(Uri uri, StreamDelegate read)
        {
            // Throws when no part exists at the URI. The stream is closed once the delegate
            // returns, so the delegate must not keep it.
            PackagePart part = _Package.GetPart(uri);
            using (Stream stream = part.GetStream(FileMode.Open, FileAccess.Read))
                read(stream);

            return part;
        }

        public PackageRelationshipCollection GetRelationshipsByType(string relationshipType)
        {
            return _Package.GetRelationshipsByType(relationshipType);
        }

        #endregion

        #endregion
    }
}
