using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A bare text line without a name; it is written as it is.
    /// </summary>
    public class PropertyLineValue : Property
    {
        private readonly string _Line;

        public PropertyLineValue(string line)
            : base(string.Empty, PropertyType.PropertyLineValue)
        {
            _Line = line;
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
                return _Line;
            }
        }

        protected override string ValueText
        {
            get { return _Line; }
        }

        public override string ToString()
        {
            return _Line;
        }
    }
}
