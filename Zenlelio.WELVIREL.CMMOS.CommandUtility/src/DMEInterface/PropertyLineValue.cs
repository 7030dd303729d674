namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A bare text line without a name; it is written as it is.
    /// </summary>
    public class PropertyLineValue : Property
    {
        public PropertyLineValue(string line)
            : base(string.Empty, PropertyType.PropertyLineValue, new object[] { line })
        {
        }

        public override string ToString()
        {
            return (string)this[0];
        }
    }
}
