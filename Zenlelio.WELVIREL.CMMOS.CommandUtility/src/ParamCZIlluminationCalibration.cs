/*
 * Holds an illumination set name and a name for an illumination calibration job, taken from two
 * arguments or from two string command parameters.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZIlluminationCalibration : JobParameters
    {
        /// <summary>
        /// Both names start empty and are overwritten by every constructor.
        /// </summary>
        private string _IlluminationSetName = string.Empty;
        private string _Name = string.Empty;
        public ParamCZIlluminationCalibration(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName, string name) : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
            _Name = name;
        }

        public ParamCZIlluminationCalibration(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // A range of 2 to 2 means exactly two; index 0 is the set name and index 1 the name.
            ParameterUtility.AssertParameterCountRange(parameters, 2, 2);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.String);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.String);
            _IlluminationSetName = parameters[0].StringValue;
            _Name = parameters[1].StringValue;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string IlluminationSetName
        {
            get { return _IlluminationSetName; }
        }

    }
}
