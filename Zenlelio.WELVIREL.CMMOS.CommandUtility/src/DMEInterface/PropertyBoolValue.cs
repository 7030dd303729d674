/*
 * Writes a bool as lowercase true or false, e.g. Name(true), where PropertyNumericValue would send
 * 1 or 0.
 */
namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A truth value: "Name(true)" or "Name(false)".
    /// </summary>
    public class PropertyBoolValue : Property
    {
        public PropertyBoolValue(string name, bool value)
            : base(name, PropertyType.PropertyBoolValue, new object[] { value })
        {
        }

        protected override string ValueText
        {
            // The single value is the boxed bool passed to the constructor.
            get { return (bool)this[0] ? "true" : "false"; }
        }
    }
}
