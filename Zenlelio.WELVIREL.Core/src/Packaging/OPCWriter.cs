using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.IO;
using System;

namespace Zenlelio.WELVIREL.Packaging
{
    /// <summary>
    /// Open Packaging Conventions writer.
    /// </summary>
    public class OPCWriter : PackageWriter
    {
        private Package      _Package;
        private System.DateTime _Now;
        private System.Func<string, string, System.Uri> _UriSelector;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">The stream containing the package.</param>
        /// <param name="uriSelector">Function to generate the part name.</param>
        public OPCWriter(Stream stream, System.Func<string, string, System.Uri> uriSelector)
        {
            // The package is opened with OpenOrCreate, so an existing package in the stream is
            // edited in place rather than replaced; the stream must allow reading and seeking.
            _Package     = Package.Open(stream, FileMode.OpenOrCreate);
            _UriSelector = uriSelector;
            // The construction time is stored as the package's modified date.
            _Now         = System.DateTime.Now;
            _Package.PackageProperties.Modified = _Now;
        }

        /// <summary>
        /// Releases all resources.
        /// </summary>
        public override void Dispose()
        {
            ((System.IDisposable)_Package)?.Dispose();
            _Package = null;

            // The package is disposed first so its pending parts and relationships are flushed to
            // the stream before the base releases anything.
            base.Dispose();
        }

        /// <summary>
        /// Gets the <see cref="System.DateTime"/> the package was last modified.
        /// </summary>
        public override System.DateTime Modified
        {
            get
            {
                // A package whose modified date was never stored reports DateTime.MinValue.
                if(_Package.PackageProperties.Modified.HasValue)
                    return _Package.PackageProperties.Modified.Value;
                return System.DateTime.MinValue;
            }
        }

        /// <summary>
        /// Writes an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="contentType">A content type that specifies the media type of the data stored in this package part.</param>
        /// <param name="write">The stream content writer.</param>
        public override void WriteContent(string name, string category, string contentType, StreamDelegate write)
        {
            Add(_UriSelector(name, category), contentType, write);
        }

        /// <summary>
        /// Writes a package relationship to another arbitrary package content.
        /// </summary>
        /// <remarks>
        /// The created package relationship has the source <see cref="System.Uri"/>
        /// &quot;/&quot; (the package which created the relationship). The target <see cref="System.Uri"/> is the
        /// specified content.
        /// </remarks>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="contentType">A content type that specifies the media type of the data stored in this package part.</param>
        /// <param name="relationShipType">The package relationship type with which this relationship will be associated.</param>
        /// <param name="write">The stream content writer.</param>
        public override void WriteContent(string name, string category, string contentType, string relationShipType, StreamDelegate write)
        {
            var part = Add(_UriSelector(name, category), contentType, write);

            // The relationship is only created when no relationship of this type already targets
            // the part, so writing the same content twice leaves a single relationship.
            if(string.IsNullOrEmpty(GetPackageRelationID(name, category, relationShipType)))
                _Package.CreateRelationship(part.Uri, TargetMode.Internal, relationShipType);
        }

        /// <summary>
        /// Deletes an arbitrary package content.
        /// </summary>
        /// <remarks>
        /// This method also deletes all package relationships in the package which are
        /// specified by the <see cref="System.Uri"/> of the <paramref name="category"/>.
        /// </remarks>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        public override void DeleteContent(string name, string category)
        {
            // The part URI comes from the same selector used when writing, so name and category
            // must map to the same URI as on the write call.
            _Package.DeletePart(_UriSelector(name, category));

            // Remove the package relationship of the deleted package content, since the relationship
            // would exists although the regarding content is not existing anymore.
            var id = GetPackageRelationID(name, category);
            // Only the first package-level relationship targeting the part is removed, whatever
            // its type; further relationships to the same URI stay.
            if(!string.IsNullOrEmpty(id))
                _Package.DeleteRelationship(id);
        }

        /// <summary>
        /// Writes the category the package belongs to.
        /// </summary>
        /// <param name="category">The category to which the package belongs.</param>
        public override void WriteCategory(string category)
        {
            _Package.PackageProperties.Category = category;
        }

        /// <summary>
        /// Writes the version of the data contained by the package.
        /// </summary>
        /// <param name="version">The <see cref="System.Version"/> information regarding the version of the data contained by
        /// the package.</param>
        public override void WriteVersion(System.Version version)
        {
            _Package.PackageProperties.Version = version.ToString();
        }

        private string GetPackageRelationID(string name, string category)
        {
            return GetPackageRelationID(name, category, null);
        }

        /// <summary>
        /// Only package-level relationships are searched, not relationships owned by other parts;
        /// the result is null when none targets the part.
        /// </summary>
        private string GetPackageRelationID(string name, string category, string relationShipType)
        {
            var uri = _UriSelector(name, category);
            if(string.IsNullOrEmpty(relationShipType))
                return _Package.GetRelationships().Where(relation => relation.TargetUri == uri).Select(relation => relation.Id).FirstOrDefault();
            else
                return _Package.GetRelationshipsByType(relationShipType).Where(relation => relation.TargetUri == uri).Select(relation => relation.Id).FirstOrDefault();
        }

        private static void Append(StringBuilder builder, string separator, string value)
        {
            if(builder.Length != 0)
                builder.Append(separator);
            builder.Append(value);
        }

        /// <summary>
        /// An existing part keeps its original content type; contentType is only used when the part
        /// is created.
        /// </summary>
        private PackagePart Add(System.Uri uri, string contentType, StreamDelegate write)
        {
            PackagePart _part;

            if(_Package.PartExists(uri))
                _part = _Package.GetPart(uri);
            else
                _part = _Package.CreatePart(uri, contentType, CompressionOption.Normal);
            try
            {
                // FileMode.Create truncates the part, so the new content fully replaces any
                // earlier content.
                using(var _stream = _part.GetStream(FileMode.Create, FileAccess.Write))
                    write(_stream);
            }
            catch
            {
                // On a failed write the part is deleted, including a part that already existed
                // before this call, so earlier content is lost too; the exception is then
                // rethrown.
                _Package.DeletePart(uri);
                throw;
            }

            return _part;
        }

        /// <summary>
        /// With recursive set, parts reachable through this part's relationships are deleted first;
        /// a relationship cycle would recurse without end.
        /// </summary>
        private void Remove(System.Uri uri, bool recursive)
        {
            if(recursive)
            {
                var _part = _Package.GetPart(uri);
                foreach(var _relation in _part.GetRelationships())
                    Remove(_relation.TargetUri, recursive);
            }
            _Package.DeletePart(uri);
        }
    }
}
