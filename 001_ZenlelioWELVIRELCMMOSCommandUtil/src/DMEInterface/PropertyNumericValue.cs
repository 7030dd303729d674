using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One number: "Name(1.5)". A bool is sent as 1 or 0.
    /// </summary>
    public class PropertyNumericValue : Property
    {
        private readonly double _NumericValue;

        public PropertyNumericValue(string name, double value)
            : base(name, PropertyType.PropertyNumericValue)
        {
            _NumericValue = value;
        }

        public PropertyNumericValue(string name, bool value)
            : this(name, value ? 1.0 : 0.0)
        {
        }

        public double NumericValue
        {
            get { return _NumericValue; }
        }

        public override int ValueCount
        {
            get { return 1; }
        }

        public override object this[int index]
        {
            get
            {
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                return _NumericValue;
            }
        }

        protected override string ValueText
        {
            get { return FormatNumber(_NumericValue); }
        }
    }
}
