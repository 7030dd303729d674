using Zenlelio.WELVIREL.CMMOS.CommandUtility;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An XML text: "Name("&lt;a b=ASCII34c ASCII34/&gt;")". The quotes inside the XML are written
    /// as ASCII34 (ConvertDMEParamString), so the text stays one quoted value.
    /// </summary>
    public class PropertyXMLValue : Property
    {
        public PropertyXMLValue(string name, string xml)
            : base(name, PropertyType.PropertyXMLValue, new object[] { xml })
        {
        }

        protected override string ValueText
        {
            get { return Quote(ConvertDMEParamString.ConvertForDMEInterface((string)this[0])); }
        }
    }
}
