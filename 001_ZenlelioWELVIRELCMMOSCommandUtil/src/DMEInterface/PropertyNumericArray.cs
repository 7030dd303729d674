namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Several numbers: "Name(0, 0, 1)", e.g. an IJK vector.
    /// </summary>
    public class PropertyNumericArray : Property
    {
        private readonly double[] _ValueArray;

        public PropertyNumericArray(string name, double[] values)
            : base(name, PropertyType.PropertyNumericArray)
        {
            _ValueArray = values;
        }

        public double[] ValueArray
        {
            get { return _ValueArray; }
        }

        public override int ValueCount
        {
            get { return _ValueArray.Length; }
        }

        public override object this[int index]
        {
            get { return _ValueArray[index]; }
        }

        protected override string ValueText
        {
            get { return Join(_ValueArray); }
        }
    }
}
