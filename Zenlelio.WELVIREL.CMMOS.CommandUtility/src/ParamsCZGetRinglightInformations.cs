/*
 * Holds an illumination set name and a ringlight name for a job, from two strings or from two
 * command parameters read by position.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZGetRinglightInformations : JobParameters
    {
        /// <summary>
        /// Both constructors overwrite these initializers, so null arguments are stored as null.
        /// </summary>
        private string _IlluminationSetName = string.Empty;
        private string _RinglightName = string.Empty;

        public ParamsCZGetRinglightInformations(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName, string ringlightName)
           : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
            _RinglightName = ringlightName;
        }

        public ParamsCZGetRinglightInformations(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
           : base(tag, responseDelegate)
        {
            // Only the count of two is asserted here; the parameter types are not checked. Index 0
            // fills the illumination set name and index 1 fills the ringlight name.
            ParameterUtility.AssertExactParameterCount(parameters, 2);

            _IlluminationSetName = parameters[0].StringValue;
            _RinglightName = parameters[1].StringValue;

        }

        public string IlluminationSetName { get { return _IlluminationSetName; } }

        public string RinglightName { get { return _RinglightName; } }

    }
}
