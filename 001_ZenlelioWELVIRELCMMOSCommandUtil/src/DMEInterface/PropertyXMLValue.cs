using System;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An XML text: "Name("&lt;a b=ASCII34c ASCII34/&gt;")". The quotes inside the XML are written
    /// as ASCII34 (ConvertDMEParamString), so the text stays one quoted value.
    /// </summary>
    public class PropertyXMLValue : Property
    {
        private readonly string _Xml;

        public PropertyXMLValue(string name, string xml)
            : base(name, PropertyType.PropertyXMLValue)
        {
            _Xml = xml;
        }

        public override int ValueCount
        {
            get { return 1; }
        }

        public override object this[int index]
        {
            get
            {
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                return _Xml;
            }
        }

        protected override string ValueText
        {
            get { return Quote(ConvertDMEParamString.ConvertForDMEInterface(_Xml)); }
        }
    }
}
