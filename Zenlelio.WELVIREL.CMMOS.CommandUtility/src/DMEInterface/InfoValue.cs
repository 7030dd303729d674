namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One entry of a positional value list: a number ("1.5"), a text ("\"text\"") or a symbol
    /// such as an enum name, written without quotes ("Yes").
    /// </summary>
    public class InfoValue
    {
        private readonly object _Value;
        private readonly bool _IsSymbol;

        public InfoValue(double value)
        {
            _Value = value;
        }

        public InfoValue(string value)
            : this(value, false)
        {
        }

        public InfoValue(string value, bool isSymbol)
        {
            _Value = value;
            _IsSymbol = isSymbol;
        }

        /// <summary>
        /// The boxed double or the string.
        /// </summary>
        internal object Value
        {
            get { return _Value; }
        }

        public override string ToString()
        {
            if (_Value is double)
                return Property.FormatNumber((double)_Value);
            return _IsSymbol ? (string)_Value : Property.Quote((string)_Value);
        }
    }
}
