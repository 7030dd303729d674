/*
 * Holds one text and writes it in double quotes, e.g. Name("T1"); StringValue gives the text back
 * without quotes.
 */
namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One text: "Name("text")".
    /// </summary>
    public class PropertyStringValue : Property
    {
        public PropertyStringValue(string name, string value)
            : base(name, PropertyType.PropertyStringValue, new object[] { value })
        {
        }

        public string StringValue
        {
            get { return (string)this[0]; }
        }

        protected override string ValueText
        {
            // A null text is written as empty quotes, Name(""), because Quote concatenates it.
            get { return Quote(StringValue); }
        }
    }
}
