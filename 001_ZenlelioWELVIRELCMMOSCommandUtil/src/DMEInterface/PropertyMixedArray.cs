namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A list of numbers, texts and symbols: "Name(1, "text", Yes)".
    /// </summary>
    public class PropertyMixedArray : Property
    {
        private readonly InfoValue[] _Values;

        public PropertyMixedArray(string name, InfoValue[] values)
            : base(name, PropertyType.PropertyMixedArray)
        {
            _Values = values;
        }

        public override int ValueCount
        {
            get { return _Values.Length; }
        }

        public override object this[int index]
        {
            get { return _Values[index].Value; }
        }

        protected override string ValueText
        {
            get { return Join(_Values); }
        }
    }
}
