/*
 * Holds the single name for an overview still-image grab, set either directly or from a command
 * parameter list.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGrabOverviewStillImage : JobParameters
    {
        public ParamCZGrabOverviewStillImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string memName) :
            base(tag, responseDelegate)
        {
            // No check is made on this path, so a null name is stored as is.
            this.memName = memName;
        }

        public ParamCZGrabOverviewStillImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one parameter is allowed, and it must be a string before index 0 is read as
            // the name.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            memName = parameters[0].StringValue;
        }

        #region Command specific results
        private string memName;

        public string MemName { get { return memName; } }
        #endregion
    }
}
