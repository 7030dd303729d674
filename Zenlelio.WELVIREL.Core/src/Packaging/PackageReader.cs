using System;
using System.Collections.Generic;
using System.IO;

namespace Zenlelio.WELVIREL.Packaging
{
    /// <summary>
    /// Base for reading a package.
    /// </summary>
    public abstract class PackageReader : PackageBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PackageReader()
        {
        }

        /// <summary>
        /// Reads an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="outputStream">Output <see cref="System.IO.Stream" /> of the package content.</param>
        /// <param name="progress">The <see cref="Progress" /> information during the copy operation.</param>
        public void ReadContent(string name, string category, Stream outputStream, Progress progress)
        {
            // The output stream is closed by Copy once the content has been read.
            ReadContent(name, category, (inputStream) => Copy(inputStream, outputStream, progress));
        }

        /// <summary>
        /// Reads an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="outputStream">Output <see cref="System.IO.Stream" /> of the package content.</param>
        public void ReadContent(string name, string category, Stream outputStream)
        {
            // A fresh Progress is used so callers that do not track progress can still use the
            // copying overload.
            ReadContent(name, category, outputStream, new Progress());
        }

        /// <summary>
        /// Reads an arbitrary package content.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        /// <param name="read">The stream content reader.</param>
        public abstract void ReadContent(string name, string category, StreamDelegate read);

        /// <summary>
        /// Reads all package contents that are referenced by a package relationship.
        /// </summary>
        /// <param name="relationShipType">The package relationship type with which this relationship will be associated.</param>
        public abstract IEnumerable<IContent> ReadContents(string relationShipType);

        /// <summary>
        /// Gets a value indicating whether an arbitrary package content exists.
        /// </summary>
        /// <param name="name">The name of the package content.</param>
        /// <param name="category">The category to which the package content belongs.</param>
        public abstract bool ContentExists(string name, string category);

        /// <summary>
        /// Reads the version of the data contained by the package.
        /// </summary>
        public abstract Version ReadVersion();

        /// <summary>
        /// Reads the category the package belongs to.
        /// </summary>
        public abstract string ReadCategory();
    }
}
