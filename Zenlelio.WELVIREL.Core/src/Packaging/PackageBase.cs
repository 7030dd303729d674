using System.IO;

namespace Zenlelio.WELVIREL.Packaging
{
    /// <summary>
    /// Base for reading and writing access to a package.
    /// </summary>
    public abstract class PackageBase : System.IDisposable
    {
        /// <summary>
        /// Describes a package content.
        /// </summary>
        public interface IContent
        {
            /// <summary>
            /// Reads the package content.
            /// </summary>
            /// <param name="read">The content reader.</param>
            void Read(StreamDelegate read);

            /// <summary>
            /// Gets the name of the package content.
            /// </summary>
            string Name { get; }
        }

        /// <summary>
        /// Gets the <see cref="System.DateTime"/> the package was last modified.
        /// </summary>
        public abstract System.DateTime Modified { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected PackageBase()
        {
        }

        /// <summary>
        /// Releases all resources.
        /// </summary>
        /// <seealso cref="M:System.IDisposable.Dispose()" />
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Copies a stream to another.
        /// </summary>
        /// <param name="source">The source stream.</param>
        /// <param name="destination">The destination stream.</param>
        /// <param name="progress">The <see cref="Progress" /> information during the copy operation.</param>
        protected static void Copy(Stream source, Stream destination, Progress progress)
        {
            // Both wrappers are disposed on exit, which also closes the source and destination
            // streams.
            using (var _Writer = new BinaryWriter(destination))
            using(var _Reader = new BinaryReader(source))
            {
                var _Data = new byte[0x1000];

                // Steps is the number of 4096-byte blocks, the last one partial, at least 1; for
                // example a 10000-byte source gives 3 steps, one per non-empty read.
                using (progress.NextStage(1, new ProgressTraits { Steps = _Data.Length > source.Length ? 1 : (int)((source.Length + _Data.Length - 1) / _Data.Length)}))
                {
                    int _Read;

                    while ((_Read = _Reader.Read(_Data, 0, _Data.Length)) > 0)
                    {
                        _Writer.Write(_Data, 0, _Read);

                        progress++;
                    }
                }
            }
        }

        /// <summary>
        /// Reads or writes a <see cref="System.IO.Stream"/>.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public delegate void StreamDelegate(Stream stream);
    }
}
