using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A truth value: "Name(true)" or "Name(false)".
    /// </summary>
    public class PropertyBoolValue : Property
    {
        private readonly bool _Value;

        public PropertyBoolValue(string name, bool value)
            : base(name, PropertyType.PropertyBoolValue)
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
            get { return _Value ? "true" : "false"; }
        }
    }
}
