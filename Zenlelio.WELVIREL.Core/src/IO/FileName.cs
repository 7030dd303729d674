/*
 * Represents one file name, split into an identifier and an extension. The name is checked when
 * parsed and compared by its full text. TryParse rejects null, any invalid file name character,
 * and any identifier on the listed reserved names. It stores the extension without its leading
 * dot. Equality, hashing and the implicit string conversion all go through ToString, so two names
 * are equal exactly when their rendered text matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenlelio.WELVIREL.IO
{
    public sealed class FileName : IEquatable<FileName>
    {
        private static readonly char Separator = '.';

        /// <summary>
        /// Built once from the platform's invalid file name characters; TryParse fails if any
        /// character of the value is in this set.
        /// </summary>
        public static readonly ISet<char> InvalidFileNameChars = new HashSet<char>(Path.GetInvalidFileNameChars());
        /// <summary>
        /// Compared case-insensitively against the identifier only, so "CON" and "con.txt" are
        /// rejected while "console" passes.
        /// </summary>
        public static readonly IEnumerable<string> InvalidFileNames = new List<string>() { "aux", "con", "prn", "nul", "lpt1", "lpt2", "lpt3", "lpt4", "lpt5", "lpt6", "lpt7", "lpt8", "lpt9", "com1", "com2", "com3", "com4", "com5", "com6", "com7", "com8", "com9" };

        /// <summary>
        /// Renders as an empty string; since equality compares text, the name returned by
        /// TryParse("") also counts as empty.
        /// </summary>
        public static readonly FileName Empty = new FileName(string.Empty, string.Empty);

        private readonly string _Identifier;
        private readonly string _Extension;

        private FileName(string name, string extension)
        {
            _Identifier = name;
            _Extension = extension;
        }

        public bool IsEmpty
        {
            get
            {
                return this == Empty;
            }
        }

        public string Identifier
        {
            get { return _Identifier; }
        }

        public string Extension
        {
            get { return _Extension; }
        }

        public static FileName Parse(string value)
        {
            if (!TryParse(value, out var name))
            {
                throw new ArgumentException();
            }
            else
            {
                return name;
            }
        }

        public static bool TryParse(string value, out FileName name)
        {
            if (value != null)
            {
                if (value.All(character => !InvalidFileNameChars.Contains(character)))
                {
                    // Path.GetExtension returns the last dot and what follows, e.g.
                    // "archive.tar.gz" gives ".gz", so the identifier becomes "archive.tar".
                    var extension = Path.GetExtension(value);

                    var identifier = value.Substring(0, value.Length - extension.Length);

                    if (InvalidFileNames.All(invalidName => !string.Equals(invalidName, identifier, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // TrimStart removes the leading dot so Extension holds "gz"; ToString puts
                        // Separator back.
                        name = new FileName(identifier, extension.TrimStart(Separator));

                        return true;
                    }
                }
            }
            name = default;
            return false;
        }

        public static bool IsNullOrEmpty(FileName name)
        {
            return name == null || name.IsEmpty;
        }

        /// <summary>
        /// Names are equal when their rendered text matches ordinally, so "Report.txt" and
        /// "report.txt" differ even though the reserved-name check ignores case.
        /// </summary>
        public static bool operator ==(FileName left, FileName right)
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
                return left.ToString() == right.ToString();
            }
        }

        public static bool operator !=(FileName left, FileName right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Null converts to null here, not to an empty string.
        /// </summary>
        public static implicit operator string(FileName name)
        {
            if (name != null)
            {
                return name.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Null or empty names become FileSystemPath.Empty; any other name becomes a one-element
        /// relative path.
        /// </summary>
        public static implicit operator FileSystemPath(FileName name)
        {
            return FileSystemPath.From(name);
        }

        public string ToString(bool withExtension)
        {
            // With no extension, or when withExtension is false, only the identifier is returned;
            // ("notes", "md") renders "notes.md" or "notes".
            if (string.IsNullOrEmpty(_Extension) || !withExtension)
            {
                return _Identifier;
            }
            else
            {
                return _Identifier + Separator + _Extension;
            }
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FileName);
        }

        public bool Equals(FileName other)
        {
            return this == other;
        }
    }
}
