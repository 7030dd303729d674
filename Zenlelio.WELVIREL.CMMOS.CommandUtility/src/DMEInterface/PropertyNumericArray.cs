namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Several numbers: "Name(0, 0, 1)", e.g. an IJK vector.
    /// </summary>
    public class PropertyNumericArray : Property
    {
        public PropertyNumericArray(string name, double[] values)
            : base(name, PropertyType.PropertyNumericArray, values)
        {
        }

        public double[] ValueArray
        {
            get { return (double[])Values; }
        }
    }
}
