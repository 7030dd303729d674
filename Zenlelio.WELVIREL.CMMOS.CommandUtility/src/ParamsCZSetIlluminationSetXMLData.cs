using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer SetIlluminationSet
    /// </summary>
    public class ParamsCZSetIlluminationSetXMLData : JobParameters
    {
        private string _IlluminationSetAsXMLString = string.Empty;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SetIlluminationSet
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="xmlString">IlluminationSet fuer Parameter der Beleuchtung</param>
        public ParamsCZSetIlluminationSetXMLData(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string xmlString)
            : base(tag, responseDelegate)
        {
            _IlluminationSetAsXMLString = xmlString;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SetIlluminationSet
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">die Parameter ab Position 2</param>
        public ParamsCZSetIlluminationSetXMLData(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            :base(tag, responseDelegate)
        {
            // This takes exactly one parameter of type XMLData; the payload is still read through
            // StringValue.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.XMLData);
            // The XML text is stored unparsed; this class differs from ParamsCZSetIlluminationSet
            // only in the parameter type it accepts.
            _IlluminationSetAsXMLString = parameters[0].StringValue;
        }

        /// <summary>
        /// Gets XML of IlluminationSetSettingAsXML
        /// </summary>
        public string IlluminationSetSettingAsXML
        {
            get { return _IlluminationSetAsXMLString; }
        }
    }
}
