namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One number: "Name(1.5)". A bool is sent as 1 or 0.
    /// </summary>
    public class PropertyNumericValue : Property
    {
        public PropertyNumericValue(string name, double value)
            : base(name, PropertyType.PropertyNumericValue, new object[] { value })
        {
        }

        public PropertyNumericValue(string name, bool value)
            : this(name, value ? 1.0 : 0.0)
        {
        }

        public double NumericValue
        {
            get { return (double)this[0]; }
        }
    }
}
