/*
 * Describes the file formats a file dialog can offer and runs the action tied to the chosen one.
 * Each format pairs a caption, an extension list and an identifier with a delegate, and Execute
 * calls the PreExecute hook before that delegate. The filter list keeps formats in one shared
 * order: ToString builds the dialog's filter string from it, and FromFilterPosition and
 * GetDialogFilterPosition map between 1-based dialog positions and formats. ToString(true) sorts
 * that order in place, so positions are only consistent with a filter string built before any
 * later reordering.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;


namespace Zenlelio.WELVIREL.Core.Tools
{
    /// <summary>
    /// Equals and GetHashCode use only Identifier, so two formats sharing a Guid count as the same
    /// key in hash-based collections.
    /// </summary>
    public class FileDialogFileFormat<T> where T : IExecutionTraits
    {
        public FileDialogFileFormat(string formatCaption, IEnumerable<string> fileExtensions, Guid id, Func<T, string, Progress, bool> executeDelegate)
        {
            Caption               = formatCaption;
            Extensions            = fileExtensions;
            _ExecuteDelegate      = executeDelegate;
            Identifier            = id;
        }
        Func<T, string, Progress, bool> _ExecuteDelegate= (traits, fileName, progress) => false;
        public string Caption { get; private set; }
        public IEnumerable<string> Extensions { get; private set; }
        public Guid Identifier { get; private set; }
        /// <summary>
        /// Derived formats override this to run work before the delegate; it runs on every Execute,
        /// whatever the delegate later returns.
        /// </summary>
        protected virtual void PreExecute(T traits, string fileName)
        {
        }
        public bool Execute(T traits, string fileName, Progress progress)
        {
            PreExecute(traits, fileName);

            // The result is whatever the delegate reports; an exception from PreExecute means the
            // delegate is never called.
            return _ExecuteDelegate(traits, fileName, progress);
        }
        public bool IsSupporting(string fileName)
        {
            // Extensions are stored without the dot, as FileExtensionFilter expects ("igs"); the
            // comparison is exact, so the case must match.
            var _extension = Path.GetExtension(fileName).TrimStart('.');
            return Extensions.Contains(_extension);
        }
        public override bool Equals(object obj)
        {
            // Formats are equal when their identifiers match, whatever their caption or
            // extensions.
            return obj is FileDialogFileFormat<T> && (obj as FileDialogFileFormat<T>).Identifier == this.Identifier;
        }
        public override int GetHashCode()
        {
            return Identifier.GetHashCode();
        }
    }
    public class FileDialogFilterList<T> : IDisposable, IEnumerable<FileDialogFileFormat<T>> where T : IExecutionTraits
    {
        public FileDialogFilterList()
        {
        }

        List<FileDialogFileFormat<T>> _Formats = new List<FileDialogFileFormat<T>>();
        /// <summary>
        /// Only the list is emptied; the formats themselves are not disposed.
        /// </summary>
        public void Dispose()
        {
            _Formats.Clear();
        }
        public void Add(FileDialogFileFormat<T> format)
        {
            _Formats.Add(format);
        }
        public void AddRange(IEnumerable<FileDialogFileFormat<T>> formats)
        {
            _Formats.AddRange(formats);
        }
        public string ToString(bool sort)
        {
            // Sorting reorders the list itself, so later position lookups follow the sorted order.
            if (sort)
                _Formats.Sort((f0, f1) => Comparer<string>.Default.Compare(f0.Caption, f1.Caption));

            var _filter = new FileExtensionFilter();
            _Formats.ForEach(format =>
            {
                _filter.Add(format.Caption, format.Extensions.ToArray());
            });

            return _filter.ToString(FileExtensionFilter.Options.ADDED_GROUPS);
        }

        public FileDialogFileFormat<T> FromFilterPosition(int filterPosition)
        {
            // Filter positions are 1-based as in file dialogs; values below 1 are not checked here
            // and fail in the list indexer.
            if (filterPosition - 1 >= _Formats.Count)
                throw new ArgumentOutOfRangeException();

            // For example, position 2 returns the format at list index 1.
            return _Formats[filterPosition - 1];
        }
        public int GetDialogFilterPosition(Guid id)
        {
            var _filterPosition = _Formats.FindIndex(format => format.Identifier == id);
            // An unknown identifier falls back to the first filter.
            if (_filterPosition < 0)
                _filterPosition = 0;
            // For example, an identifier at list index 2 yields position 3, and an unknown one
            // yields position 1.
            return _filterPosition + 1;
        }

        /// <summary>
        /// Enumeration follows the current list order, including any sort done by ToString(true).
        /// </summary>
        public IEnumerator<FileDialogFileFormat<T>> GetEnumerator()
        {
            return ((IEnumerable<FileDialogFileFormat<T>>)_Formats).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<FileDialogFileFormat<T>>)_Formats).GetEnumerator();
        }
    }
}
