/*
 * Wraps the single file name that a job deleting a CAA file on the CMM needs, given directly or
 * parsed from a one-entry command parameter list.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZDeleteCAAOnCMM : JobParameters
    {
        private string caaFilename;

        public ParamCZDeleteCAAOnCMM(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string caaFilename)
            : base(tag, responseDelegate)
        {
            this.caaFilename = caaFilename;
        }

        public ParamCZDeleteCAAOnCMM(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Exactly one entry must be present, and it must be a string, since it is read through
            // StringValue.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            caaFilename = parameters[0].StringValue;
        }

        public string CAAFilename
        {
            get { return caaFilename; }
        }
    }
}
