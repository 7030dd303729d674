/*
 * Models a file system path as an immutable array of elements. In an absolute path, the first
 * element is a drive or network root and the remaining elements are name segments. TryParse picks
 * the root from the text's prefix, splits the rest on the directory separator and validates each
 * segment through PathElement. Equality, prefix and suffix tests, concatenation and subtraction
 * all work element by element rather than on strings. ToString rebuilds the text from each
 * element's identifier and separation, and members needing a root or leaf throw on the empty path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using System.Diagnostics;
using System.Text;

namespace Zenlelio.WELVIREL.IO
{
    public sealed class FileSystemPath : IEnumerable<FileSystemPath.Element>
    {
        private static readonly string ParentDirectory = ".."; 
        private static readonly char DriveSeparator = Path.VolumeSeparatorChar;
        private static readonly char DirectorySeparator = Path.DirectorySeparatorChar;

        /// <summary>
        /// Two directory separators in a row; text starting with it parses as a network path, and
        /// the network root renders it as its separation.
        /// </summary>
        internal static readonly string NetworkSeparation = string.Empty + DirectorySeparator + DirectorySeparator;

        /// <summary>
        /// Has zero elements; any zero-element path, such as the parent of a one-element path,
        /// compares equal to it and so reports IsEmpty.
        /// </summary>
        public static readonly FileSystemPath Empty = new FileSystemPath();

        /// <summary>
        /// Index 0 holds the root when the path is absolute; each factory and operator builds a
        /// fresh array, and none writes to it after construction.
        /// </summary>
        private readonly Element[] _Elements;

        private FileSystemPath()
            : this(new Element[0])
        { }

        /// <summary>
        /// The name's full text becomes one relative element directly, without passing through
        /// PathElement.TryParse.
        /// </summary>
        private FileSystemPath(FileName name)
            : this(new Element[] { new PathElement(name) })
        { }

        private FileSystemPath(params Element[] elements)
        {
            _Elements = elements;
        }

        public bool IsEmpty
        {
            get
            {
                return this == Empty;
            }
        }

        public bool IsRoot
        {
            get
            {
                // True for exactly one element, whether a drive, a network root or a single
                // relative segment; ToString relies on it to add the trailing separation after a
                // lone root.
                return _Elements.Length == 1;
            }
        }

        public Element Root
        {
            get
            {
                EnsureIsNotEmpty();
                return _Elements[0];
            }
        }

        public bool IsAbsolute
        {
            get
            {
                // The empty path counts as relative, since it has no first element to be absolute.
                return
                    _Elements.Length != 0 &&
                    _Elements[0].IsAbsolute;
            }
        }

        public bool IsRelative
        {
            get { return !this.IsAbsolute; }
        }

        /// <summary>
        /// Drops the leaf, e.g. C:\data\a.txt gives C:\data, and a one-element path gives an empty
        /// one; throws on the empty path.
        /// </summary>
        public FileSystemPath ParentPath
        {
            get
            {
                EnsureIsNotEmpty();

                var elements = new Element[_Elements.Length - 1];

                Array.Copy(_Elements, elements, _Elements.Length - 1);

                return new FileSystemPath(elements);
            }
        }

        public Element Leaf
        {
            get
            {
                EnsureIsNotEmpty();
                return _Elements[_Elements.Length - 1];
            }
        }

        public static bool IsNullOrEmpty(FileSystemPath path)
        {
            return path == null || path.IsEmpty;
        }

        /// <summary>
        /// A leading double separator means a network path. Other text is split on the volume
        /// separator: one part is relative, two parts need a single-letter drive first, and any
        /// other count fails.
        /// </summary>
        public static bool TryParse(string value, out FileSystemPath path)
        {
            if (value != null)
            {
                if (value == string.Empty)
                {
                    path = Empty;
                    return true;
                }

                if (value.StartsWith(NetworkSeparation))
                {
                    return TryParseAbsolute(new NetworkElement(), TrimNetworkSeparation(value), out path);
                }
                else
                {
                    // With Windows separators, C:\data\a.txt splits into "C" and "\data\a.txt"; a
                    // second colon gives three parts and fails.
                    var parts = value.Split(DriveSeparator);

                    if (parts.Length == 1)
                    {
                        return TryParseRelative(parts[0], out path);
                    }
                    else if (
                        parts.Length == 2 &&
                        DriveElement.TryParse(parts[0], out var element))
                    {
                        return TryParseAbsolute(element, parts[1], out path);
                    }
                }
            }

            // Null input ends here with a null path, while the private helpers hand back Empty on
            // failure.
            path = default;

            return false;
        }

        private static bool TryParseRelative(string value, out FileSystemPath path)
        {
            if (TryParse(value, 0, out var elements))
            {
                path = new FileSystemPath(elements);
                return true;
            }

            path = Empty;
            return false;
        }

        private static bool TryParseAbsolute(Element root, string value, out FileSystemPath path)
        {
            // Offset 1 reserves slot 0 for the root, which is filled in before the path is built.
            if (TryParse(value, 1, out var elements))
            {
                elements[0] = root;

                path = new FileSystemPath(elements);

                return true;
            }

            path = Empty;
            return false;
        }

        private static bool TryParse(string value, int offset, out Element[] elements)
        {
            // Leading and trailing separators are trimmed first, so "\data\" and "data" give the
            // same elements. An all-separator remainder yields only the reserved root slots.
            value = value.Trim(new char[] { DirectorySeparator });

            if (string.IsNullOrEmpty(value))
            {
                elements = new Element[offset];
                return true;
            }
            else
            {
                // A doubled separator inside the text produces an empty part, which PathElement
                // rejects, failing the whole parse.
                var parts = value.Split(DirectorySeparator);

                elements = new Element[parts.Length + offset];

                for (int i = 0; i < parts.Length; i++)
                {
                    // Each parsed element is written straight into its final slot, after any
                    // reserved root slot.
                    if (!PathElement.TryParse(parts[i], out elements[i + offset]))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public static FileSystemPath Parse(string value)
        {
            if (!TryParse(value, out var path))
            {
                throw new ArgumentException();
            }
            else
            {
                return path;
            }
        }

        public static FileSystemPath From(FileName name)
        {
            if (FileName.IsNullOrEmpty(name))
            {
                return Empty;
            }
            else
            {
                return new FileSystemPath(name);
            }
        }

        public bool StartsWith(FileSystemPath path)
        {
            EnsureIsNotNull(path);

            // Compares leading elements, so C:\data\logs starts with C:\data but not with C:\da,
            // and every path starts with the empty path.
            return
                _Elements.Length >= path._Elements.Length &&
                path._Elements.SequenceEqual(_Elements.Take(path._Elements.Length));
        }

        public bool EndsWith(FileSystemPath path)
        {
            EnsureIsNotNull(path);

            // LINQ Reverse compares trailing elements without changing either array.
            return
                _Elements.Length >= path._Elements.Length &&
                path._Elements.Reverse().SequenceEqual(_Elements.Reverse().Take(path._Elements.Length));
        }

        public Uri ToUri()
        {
            // The text comes from the implicit string conversion; an absolute path gives an
            // absolute Uri, any other path a relative one.
            return new Uri(this, IsAbsolute ? UriKind.Absolute : UriKind.Relative);
        }

        private static string TrimNetworkSeparation(string value)
        {
            // Removes the two leading separators; TryParse checks the prefix before calling this.
            return value.Substring(NetworkSeparation.Length, value.Length - NetworkSeparation.Length);
        }

        private static void EnsureIsNotNull(FileSystemPath path)
        {
            if (path == null) throw new ArgumentNullException();
        }

        private void EnsureIsNotEmpty()
        {
            if (IsEmpty) throw new InvalidOperationException("The instance is empty.");
        }

        private void EnsureIsRelative()
        {
            if (!this.IsRelative) throw new InvalidOperationException();
        }

        private static void EnsureAreSameKind(FileSystemPath left, FileSystemPath right)
        {
            if (left.IsAbsolute != right.IsAbsolute) throw new InvalidOperationException();
        }

        public static bool operator ==(FileSystemPath left, FileSystemPath right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            else if (left is null || right is null)
            {
                return false;
            }

            if (left._Elements.Length == right._Elements.Length)
            {
                return
                    left._Elements.Zip(
                        right._Elements,
                        (e0, e1) => e0.Equals(e1))
                    .All(
                        a => a);
            }
            else
            {
                return false;
            }
        }

        public static bool operator !=(FileSystemPath left, FileSystemPath right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Only a relative right side may be appended, so C:\data + logs\a.log gives
        /// C:\data\logs\a.log; an absolute right side throws.
        /// </summary>
        public static FileSystemPath operator +(FileSystemPath left, FileSystemPath right)
        {
            EnsureIsNotNull(left);

            EnsureIsNotNull(right);
            right.EnsureIsRelative();

            var elements = new Element[left._Elements.Length + right._Elements.Length];

            Array.Copy(left._Elements, 0, elements, 0, left._Elements.Length);
            Array.Copy(right._Elements, 0, elements, left._Elements.Length, right._Elements.Length);

            return new FileSystemPath(elements);
        }

        /// <summary>
        /// Works two ways. If left is at least as long, the relative right must be its suffix and
        /// is cut off: C:\data\a.txt - a.txt gives C:\data. If left is shorter, both must be the
        /// same kind and left must prefix right, and the rest of right is returned: C:\data -
        /// C:\data\logs\a.log gives logs\a.log.
        /// </summary>
        public static FileSystemPath operator -(FileSystemPath left, FileSystemPath right)
        {
            EnsureIsNotNull(left);
            EnsureIsNotNull(right);
            if (left._Elements.Length >= right._Elements.Length)
            {
                right.EnsureIsRelative();

                if (left._Elements.Reverse().Take(right._Elements.Length).SequenceEqual(right._Elements.Reverse()))
                {
                    var elements = new Element[left._Elements.Length - right._Elements.Length];

                    Array.Copy(left._Elements, elements, elements.Length);

                    return new FileSystemPath(elements);
                }
            }
            else
            {
                EnsureAreSameKind(left, right);

                if (left._Elements.SequenceEqual(right._Elements.Take(left._Elements.Length)))
                {
                    var elements = new Element[right._Elements.Length - left._Elements.Length];

                    Array.Copy(right._Elements, left._Elements.Length, elements, 0, elements.Length);

                    return new FileSystemPath(elements);
                }
            }

            // Reached when neither the suffix nor the prefix matches.
            throw new InvalidOperationException("With the specified right and left hand side separation is not possible.");
        }

        public static implicit operator string(FileSystemPath path)
        {
            // Null converts to an empty string rather than null.
            return path?.ToString() ?? string.Empty;
        }

        public override string ToString()
        {
            var pathBuilder = new StringBuilder();

            for (var i = 0; i < _Elements.Length; i++)
            {
                pathBuilder.Append(_Elements[i]);

                // A separation goes between elements, and a lone absolute root also gets its own.
                // A drive renders as C:\, and network, server, share renders as \\server\share
                // because the network identifier is empty.
                if (i < _Elements.Length - 1 || (IsRoot && IsAbsolute))
                {
                    pathBuilder.Append(_Elements[i].Separation);
                }
            }

            return pathBuilder.ToString();
        }

        public override int GetHashCode()
        {
            // XOR ignores order, so a\b and b\a hash alike; equal paths still hash alike because
            // each element hashes its identifier.
            var hashCode = default(int);

            foreach (var element in _Elements)
            {
                hashCode ^= element.GetHashCode();
            }

            return hashCode;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FileSystemPath);
        }

        public bool Equals(FileSystemPath other)
        {
            return this == other;
        }

        public IEnumerator<Element> GetEnumerator()
        {
            // Yields the elements in order, root first.
            return ((IEnumerable<Element>)_Elements).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// One directory or file name segment, or the parent marker ".."; it is never absolute and
        /// is followed by a single directory separator.
        /// </summary>
        private sealed class PathElement : Element
        {
            private static readonly char ExtensionSeparator = '.';
            private static readonly string PathSeparation = DirectorySeparator.ToString();

            public PathElement(string identifier)
                : base(identifier)
            {
            }

            public static Element Parse(string value)
            {
                if (TryParse(value, out var element))
                {
                    return element;
                }
                else
                {
                   throw new ArgumentException();
                }
            }

            /// <summary>
            /// Blank or whitespace-only text fails; ".." is accepted as is, and anything else goes
            /// through TryParseElement.
            /// </summary>
            public static bool TryParse(string value, out Element element)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (TryParseParentDirectory(value, out element))
                    {
                        return true;
                    }
                    else
                    {
                       return TryParseElement(value, out element);
                    }
                }
                else
                {
                    element = default;
                    return false;
                }
            }

            private static bool TryParseElement(string value, out Element element)
            {
                // On top of the FileName rules, a segment may not end in a dot, which rejects "."
                // and "name."; the raw text is kept, not the parsed FileName.
                if (FileName.TryParse(value, out var name) && value[value.Length - 1] != ExtensionSeparator)
                {
                    element = new PathElement(value);
                    return true;
                }
                else
                {
                    element = default;
                    return false;
                }
            }

            private static bool TryParseParentDirectory(string value, out Element element)
            {
                if (value == ParentDirectory)
                {
                    element = new PathElement(ParentDirectory);
                    return true;
                }
                else
                {
                    element = default;
                    return false;
                }
            }

            internal override bool IsAbsolute
            {
                get
                {
                    return false;
                }
            }

            internal override string Separation
            {
                get
                {
                    return PathSeparation;
                }
            }
        }

        /// <summary>
        /// Root of a network path; its identifier is empty, so its text is only its separation.
        /// </summary>
        [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ", nq}")]
        private sealed class NetworkElement : Element
        {
            public NetworkElement()
                : base(string.Empty)
            { }

            private string DebuggerDisplay
            {
                get
                {
                    return this + this.Separation;
                }
            }

            internal override bool IsAbsolute
            {
                get
                {
                    return true;
                }
            }

            internal override string Separation
            {
                get
                {
                    return NetworkSeparation;
                }
            }
        }

        /// <summary>
        /// Root of a drive path: one letter, rendered with the volume and directory separators
        /// after it.
        /// </summary>
        [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ", nq}")]
        private sealed class DriveElement : Element
        {
            private static readonly char Min = 'A';
            private static readonly char Max = 'Z';
            /// <summary>
            /// Volume separator then directory separator, e.g. :\ on Windows, so drive C renders as
            /// C:\.
            /// </summary>
            private static string Separator = DriveSeparator + DirectorySeparator.ToString();

            private DriveElement(string identifier)
                : base(identifier)
            {
            }

            private string DebuggerDisplay
            {
                get
                {
                    return this + this.Separation;
                }
            }

            public static DriveElement Parse(string value)
            {
                if (TryParse(value, out var element))
                {
                    return element;
                }
                else
                {
                    throw new ArgumentException();
                }
            }

            public static bool TryParse(string value, out DriveElement element)
            {
                // Only a single character qualifies. The letter check ignores case, but the
                // original case is kept, so "c" and "C" make unequal elements.
                if (value.Length == 1)
                {
                    var character = value.ToUpperInvariant()[0];

                    if (character >= Min && character <= Max)
                    {
                        element = new DriveElement(value);
                        return true;
                    }
                }
                element = default;
                return false;
            }

            internal override bool IsAbsolute
            {
                get
                {
                    return true;
                }
            }

            internal override string Separation
            {
                get
                {
                    return Separator;
                }
            }
        }

        /// <summary>
        /// Base for all path segments; the internal constructor limits subclasses to this assembly.
        /// </summary>
        public abstract class Element : IEquatable<Element>
        {
            private readonly string _Identifier;

            internal Element(string identifier)
            {
                _Identifier = identifier;
            }

            public static bool operator ==(Element left, Element right)
            {
                if (ReferenceEquals(left, right))
                {
                    return true;
                }
                else if (left is null || right is null)
                {
                    return false;
                }
                else
                {
                    // Compares only the identifier text, ordinally, regardless of the element's
                    // kind.
                    return left._Identifier == right._Identifier;
                }
            }

            public static bool operator !=(Element left, Element right)
            {
                return !(left == right);
            }

            public static implicit operator string(Element element)
            {
                return element.ToString();
            }

            public static implicit operator FileSystemPath(Element element)
            {
                // Wraps one element in a new single-element path.
                return new FileSystemPath(element);
            }

            public override int GetHashCode()
            {
                return _Identifier.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as Element);
            }

            public override string ToString()
            {
                return _Identifier;
            }

            public bool Equals(Element other)
            {
                return other == this;
            }

            internal abstract bool IsAbsolute
            {
                get;
            }

            internal abstract string Separation
            {
                get;
            }
        }
    }
}
