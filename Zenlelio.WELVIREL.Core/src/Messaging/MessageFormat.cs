#region Using Directives


#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents a formatting class used by <see cref="MessageFormatter"/>
    /// instances while formatting <see cref="Message"/> instances.
    /// </summary>

    public class MessageFormat
    {
        #region Public Properties

        /// <summary>
        /// An empty instance of <see cref="MessageFormat"/>.
        /// </summary>

        public static readonly MessageFormat Empty = new MessageFormat(string.Empty, null);

        /// <summary>
        /// A string replaced by <see cref="MessageFormatter"/> instances with
        /// an object that identifies the message source.
        /// </summary>

        public static readonly string Pattern = "{Source}";

        #endregion

        #region Private Fields

        private readonly string _Caption;
        /// <summary>
        /// Passed to string.Format together with Caption, e.g. caption "Error in {0}" with
        /// parameter "Probe" gives "Error in Probe".
        /// </summary>
        private readonly object _Parameter;

        #endregion

        #region Construction
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFormat"/> class.
        /// </summary>
        /// <param name="caption">
        /// A string containing a short description which can be used as a title;
        /// can be empty but must not be null.
        /// </param>

        public MessageFormat(string caption)
            : this(caption, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFormat"/> class.
        /// </summary>
        /// <param name="caption">
        /// A string containing a short description which can be used as a title;
        /// can be empty but must not be null.
        /// </param>
        /// <param name="parameter">
        /// An object passed as a argument to <see cref="string.Format(string, object[])"/>.
        /// </param>

        public MessageFormat(string caption, object parameter)
        {
            // Nothing is checked. A null caption is stored as is, including one that comes from
            // the implicit conversion of a null string.
            _Caption = caption;
            _Parameter = parameter;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a short caption for the message being formatted.
        /// </summary>
        public string Caption
        {
            get { return _Caption; }
        }

        /// <summary>
        /// Gets an argument passed by <see cref="MessageFormatter"/> objects
        /// to <see cref="string.Format(string, object[])"/>.
        /// </summary>
        public object Parameter
        {
            get { return _Parameter; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Implicitly converts a string containing a short caption into an
        /// instance of type <see cref="MessageFormat"/>.
        /// </summary>
        /// <param name="caption">
        /// A that can be used as title; can be empty,
        /// but must not be null.
        /// </param>
        /// 
        /// <returns>
        /// A <see cref="MessageFormat"/> instance that represents the caption
        /// provided.
        /// </returns>

        public static implicit operator MessageFormat(string caption)
        {
            // Every string, including "", yields a new instance that IsNullOrEmpty does not treat
            // as empty.
            return new MessageFormat(caption);
        }

        /// <summary>
        /// Determines whether a <see cref="MessageFormat"/> instance is null or empty.
        /// </summary>
        /// <param name="format">
        /// A <see cref="MessageFormat"/> instance; can be null.
        /// </param>
        /// 
        /// <returns>
        /// true, if the instance is null or empty, otherwise false.
        /// </returns>

        public static bool IsNullOrEmpty(MessageFormat format)
        {
            // Reference comparison, because == is not overloaded here, so only null and the shared
            // Empty instance count as empty. Empty has a null parameter, while
            // MessageFormat(string) uses string.Empty.
            return format == null || format == Empty;
        }

        #endregion
    }
}
