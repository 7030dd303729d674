namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A key and its text, both passed through unchanged: "key("value")".
    /// </summary>
    public class PropertyKeyValue : Property
    {
        public PropertyKeyValue(string key, string value)
            : base(key, PropertyType.PropertyKeyValue, new object[] { value })
        {
        }

        protected override string ValueText
        {
            get { return Quote((string)this[0]); }
        }
    }
}
