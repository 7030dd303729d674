using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A key and its text, both passed through unchanged: "key("value")".
    /// </summary>
    public class PropertyKeyValue : Property
    {
        private readonly string _Value;

        public PropertyKeyValue(string key, string value)
            : base(key, PropertyType.PropertyKeyValue)
        {
            _Value = value;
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
                return _Value;
            }
        }

        protected override string ValueText
        {
            get { return Quote(_Value); }
        }
    }
}
