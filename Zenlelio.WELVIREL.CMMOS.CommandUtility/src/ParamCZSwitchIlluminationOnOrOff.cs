using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Params of ParamCZSwitchIlluminationOnOrOff:
    /// first params is the name of the illuminationset, second is the object name in the illuminationset, third is the status on (true) or off (false)
    /// </summary>
    public class ParamCZSwitchIlluminationOnOrOff : JobParameters
    {
        #region Constructor
        public ParamCZSwitchIlluminationOnOrOff(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName, string illuminationObjectName, bool on)
            : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
            _IlluminationObjectName = illuminationObjectName;
            _On = on;
        }

        /// <summary>
        /// The third parameter is a number; any value other than 0 switches on.
        /// </summary>
        public ParamCZSwitchIlluminationOnOrOff(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // No count or type check is made here, so fewer than three parameters fails on the
            // array index.
            _IlluminationSetName = parameters[0].StringValue;
            _IlluminationObjectName = parameters[1].StringValue;
            _On = parameters[2].NumberValue != 0;
        }
        #endregion

        #region Properties
        public string IlluminationSetName { get { return _IlluminationSetName; } }
        /// <summary>
        /// The field defaults only apply if a constructor leaves them unset; both constructors
        /// always assign all three.
        /// </summary>
        private string _IlluminationSetName = string.Empty;
        public string IlluminationObjectName { get { return _IlluminationObjectName; } }
        private string _IlluminationObjectName = string.Empty;
        public bool On { get { return _On; } }
        private bool _On = true;
        #endregion
    }
}
