using System;
using System.IO;

namespace Zenlelio.WELVIREL.Packaging
{
    /// <summary>
    /// Base for writing a package.
    /// </summary>
    public abstract class PackageWriter : PackageBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PackageWriter()
        {
        }

        /// <summary>
        /// Writes an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="contentType">A content type that specifies the media type of the data stored in this package part.</param>
        /// <param name="inputStream">Input <see cref="System.IO.Stream" /> of the package content.</param>
        /// <param name="progress">The <see cref="Progress" /> information during the copy operation.</param>
        public void WriteContent(string name, string category, string contentType, Stream inputStream, Progress progress)
        {
            // The input stream is closed by Copy after its bytes are written into the package.
            WriteContent(name, category, contentType, (outputStream) => Copy(inputStream, outputStream, progress));
        }

        /// <summary>
        /// Writes an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="contentType">A content type that specifies the media type of the data stored in this package part.</param>
        /// <param name="inputStream">Input <see cref="System.IO.Stream" /> of the package content.</param>
        public void WriteContent(string name, string category, string contentType, Stream inputStream)
        {
            // A fresh Progress is used so callers that do not track progress can still use the
            // copying overload.
            WriteContent(name, category, contentType, inputStream, new Progress());
        }

        /// <summary>
        /// Writes an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="contentType">A content type that specifies the media type of the data stored in this package part.</param>
        /// <param name="write">The stream content writer.</param>
        public abstract void WriteContent(string name, string category, string contentType, StreamDelegate write);

        /// <summary>
        /// Writes a package relationship to another arbitrary package content.
        /// </summary>
        /// <remarks>The created package relationship has the source <see cref="System.Uri"/>
        /// &quot;/&quot; (the package which created the relationship). The target <see cref="System.Uri"/> is the
        /// specified content.
        /// </remarks>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="contentType">A content type that specifies the media type of the data stored in this package part.</param>
        /// <param name="relationShipType">The package relationship type with which this relationship will be associated.</param>
        /// <param name="write">The stream content writer.</param>
        public abstract void WriteContent(string name, string category, string contentType, string relationShipType, StreamDelegate write);

        /// <summary>
        /// Deletes an arbitrary package content.
        /// </summary>
        /// <remarks>This method also deletes all package relationships in the package which are specified by the <see cref="System.Uri"/>
        /// of the <paramref name="category"/>.</remarks>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        public abstract void DeleteContent(string name, string category);

        /// <summary>
        /// Writes the version of the data contained by the package.
        /// </summary>
        /// <param name="version">The <see cref="System.Version"/> information regarding the version of the data contained by
        /// the package.</param>
        public abstract void WriteVersion(System.Version version);

        /// <summary>
        /// Writes the category the package belongs to.
        /// </summary>
        /// <param name="category">The category to which the package belongs.</param>
        public abstract void WriteCategory(string category);
    }
}
