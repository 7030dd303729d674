/*
 * Builds a file-dialog filter string from named groups of extensions. Add stores each caption with
 * its extensions. ToString(Options) joins the chosen groups in a fixed order: first a combined
 * group of every stored extension, then the stored groups in the dictionary's enumeration order,
 * then a catch-all group. Each group is written as "caption (patterns)|patterns", and a pipe
 * separates one group from the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenlelio.WELVIREL.Core.Properties;

namespace Zenlelio.WELVIREL.Core.Tools
{
    public class FileExtensionFilter
    {
        #region [Properties]

        private Dictionary<string, string[]> _FileFilters = new Dictionary<string, string[]>();

        private readonly string allFilesPattern = "*";
        private readonly string extensionWildCard = "*.";
        private readonly string extensionDelimiter = "; ";
        private readonly string fileGroupDelimiter = "|";

        #endregion [Properties]

        /// <summary>
        /// Captions are dictionary keys, so adding the same caption twice throws ArgumentException.
        /// </summary>
        public void Add(string caption, params string[] fileExtensions)
        {
            _FileFilters.Add(caption, fileExtensions);
        }

        /// <summary>
        /// Options.NONE yields an empty string. Example: after Add("Images", "png", "jpg"),
        /// ADDED_GROUPS alone gives "Images (*.png; *.jpg)|*.png; *.jpg".
        /// </summary>
        public string ToString(Options options = Options.ALL_GROUPS)
        {
            StringBuilder filterString = new StringBuilder();

            if (options.HasFlag(Options.ALL_SUPPORTED_FILES_GROUP))
            {
                AppendGroup(ref filterString, Resources.FileFilter_AllSupportedFiles, _FileFilters.Values.SelectMany(exts => exts.ToList()).ToArray());
            }
            if (options.HasFlag(Options.ADDED_GROUPS))
            {
                _FileFilters.Keys.ToList().ForEach(caption => AppendGroup(ref filterString, caption, _FileFilters[caption]));
            }
            if (options.HasFlag(Options.ALL_FILES_GROUP))
            {
                // The single pattern "*" becomes "*.*" once AppendGroup prefixes it with "*.".
                AppendGroup(ref filterString, Resources.FileFilter_AllFiles, allFilesPattern);
            }

            return filterString.ToString();
        }

        private void AppendGroup(ref StringBuilder currentFilterString, string caption, params string[] extensions)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < extensions.Length; i++)
            {
                sb.Append(extensionWildCard);
                sb.Append(extensions[i]);

                if (i != extensions.Length - 1) sb.Append(extensionDelimiter);
            }

            // A leading pipe is written only when earlier groups exist, so the string never starts
            // with one. The pattern list appears twice: once in parentheses after the caption and
            // again after the group's own pipe. An empty extension list gives "caption ()|".
            currentFilterString.Append(string.Format("{0}{1} ({2})|{2}", currentFilterString.Length > 0 ? fileGroupDelimiter : "", caption, sb.ToString()));
        }

        [System.Flags]
        public enum Options
        {
            NONE = 0,
            ADDED_GROUPS = 1,
            ALL_FILES_GROUP = 2,
            ALL_SUPPORTED_FILES_GROUP = 4,

            ALL_GROUPS = ADDED_GROUPS | ALL_FILES_GROUP | ALL_SUPPORTED_FILES_GROUP
        }
    }
}
