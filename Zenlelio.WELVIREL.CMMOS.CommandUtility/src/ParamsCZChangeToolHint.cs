/*
 * Holds whether the old tool is discarded for a change-tool hint job, given directly or parsed
 * from a one-entry parameter list.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZChangeToolHint : JobParameters
    {

        /// <summary>
        /// Defaults to true; only the typed constructor or a successful parse changes it.
        /// </summary>
        private bool _Discard = true;

        public ParamsCZChangeToolHint(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool discardOldTool) :base(tag, responseDelegate)
        {
            this._Discard = discardOldTool;
        }

        public ParamsCZChangeToolHint(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);

            // Text that is not True or False in any letter case throws
            // BadCommandParametersException, so no object is created for such input.
            if(!Boolean.TryParse(parameters[0].StringValue, out this._Discard))
            {
                throw new BadCommandParametersException("Failure at reading parameter");
            };
        }

        public bool DiscardOldTool { get { return this._Discard; } }

    }
}
