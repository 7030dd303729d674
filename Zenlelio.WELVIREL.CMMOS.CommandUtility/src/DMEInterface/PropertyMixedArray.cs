using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A list of numbers, texts and symbols: "Name(1, "text", Yes)".
    /// </summary>
    public class PropertyMixedArray : Property
    {
        private readonly InfoValue[] _Values;

        public PropertyMixedArray(string name, InfoValue[] values)
            : base(name, PropertyType.PropertyMixedArray, Array.ConvertAll(values, value => value.Value))
        {
            _Values = values;
        }

        protected override string ValueText
        {
            get { return Join(_Values); }
        }
    }
}
