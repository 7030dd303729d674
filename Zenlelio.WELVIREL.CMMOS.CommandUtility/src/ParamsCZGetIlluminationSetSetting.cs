/*
 * Holds one illumination set name for a job, given as a string or as one string-type command
 * parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZGetIlluminationSetSetting : JobParameters
    {
        /// <summary>
        /// Both constructors overwrite this initializer, so passing null to the typed constructor
        /// stores null, not the empty string.
        /// </summary>
        private string _IlluminationSetName = string.Empty;

        public ParamsCZGetIlluminationSetSetting(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName)
           : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
        }

        public ParamsCZGetIlluminationSetSetting(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
           : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            _IlluminationSetName = parameters[0].StringValue;
        }

        public string IlluminationSetName { get { return _IlluminationSetName; } }

    }
}
