using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One text: "Name("text")".
    /// </summary>
    public class PropertyStringValue : Property
    {
        private readonly string _StringValue;

        public PropertyStringValue(string name, string value)
            : base(name, PropertyType.PropertyStringValue)
        {
            _StringValue = value;
        }

        public string StringValue
        {
            get { return _StringValue; }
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
                return _StringValue;
            }
        }

        protected override string ValueText
        {
            get { return Quote(_StringValue); }
        }
    }
}
