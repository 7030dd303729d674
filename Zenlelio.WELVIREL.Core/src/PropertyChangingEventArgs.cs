using System;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Carries old and new values so a handler can inspect or cancel a change.
    /// </summary>
    public class PropertyChangingEventArgs : EventArgs
    {
        #region construction & destruction

        /// Constructor.
        public PropertyChangingEventArgs(string propertyName, object oldValue, object newValue)
        {
            _PropertyName= propertyName;
            _OldValue = oldValue;
            _NewValue = newValue;
        }

        #endregion construction & destruction

        #region properties

        /// Flag that signals the client program that the property change should be cancelled
        /// if initially set to 'false'
        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value;}
        }

        /// 'Tag' is a general purpose property the client can use, say,
        /// to distinguish between different notifiers.
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        public string PropertyName
        {
            get { return _PropertyName; }
        }

        public object OldValue
        {
            get { return _OldValue;}
        }

        public string OldValueAsString
        {
            // Throws on a null old value.
            get { return _OldValue.ToString(); }
        }

        public int OldValueAsInt
        {
            // Parsing uses the current culture and throws if the text is not a number.
            get { return Int32.Parse(OldValueAsString); }
        }

        public double OldValueAsDouble
        {
            // Double parsing is culture-dependent, so "1,5" and "1.5" are read differently by
            // locale.
            get { return Double.Parse(OldValueAsString); }
        }

        public object NewValue
        {
            get { return _NewValue; }
        }

        public string NewValueAsString
        {
            // Throws on a null new value.
            get { return _NewValue.ToString(); }
        }

        public int NewValueAsInt
        {
            // Throws if the new value's text is not an integer.
            get { return Int32.Parse(NewValueAsString); }
        }

        public double NewValueAsDouble
        {
            get { return Double.Parse(NewValueAsString); }
        }

        #endregion properties

        #region data
        /// Denotes the name of the property being changed
        private string _PropertyName;

        /// The property's old value
        private object _OldValue;

        /// The property's new value
        private object _NewValue;

        /// A flag that the client can set if the attempted property change should be cancelled
        private bool _Cancel;

        /// A client/sender-assigned data as means of communication
        private object _Tag;

        #endregion data
    }
}
