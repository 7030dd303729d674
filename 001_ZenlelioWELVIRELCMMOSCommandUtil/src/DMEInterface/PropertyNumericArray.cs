namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Several numbers: "Name(0, 0, 1)", e.g. an IJK vector.
    /// </summary>
    public class PropertyNumericArray : Property
    {
        private readonly double[] _ValueArray;

        public PropertyNumericArray(string name, double[] values)
            : base(name, PropertyType.PropertyNumericArray, values)
        {
            _ValueArray = values;
        }

        public double[] ValueArray
        {
            get { return _ValueArray; }
        }
    }
}
