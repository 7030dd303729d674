/*
 * Holds a dialog name and a show flag for a job, built either from typed arguments or from a
 * two-element parameter list. The parsing constructor expects a string followed by a number and
 * turns that number into the flag.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZShowLoggingOptions : JobParameters
    {
        public ParamsCZShowLoggingOptions(JobTag tag,
                                          ReceiveJobResponseDelegate responseDelegate,
                                          string dialog, bool show)
            : base(tag, responseDelegate)
        {
            this.dialog = dialog;
            this.show = show;
        }
        public ParamsCZShowLoggingOptions(JobTag tag,
                                          ReceiveJobResponseDelegate responseDelegate,
                                          CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            // Types are asserted per position, so the string must come first and the numeric value
            // second.
            ParameterUtility.AssertMixedParameterTypes(parameters,
                                                       new CommandParameterType[]{ CommandParameterType.String,   
                                                                              CommandParameterType.Numerical });

            dialog = parameters[0].StringValue;
            // Any value other than 0 means true: 0 gives false, while 1, 2 or -1 give true, and
            // NaN also gives true because it never equals 0.
            show = parameters[1].NumberValue == 0 ? false : true;
        }

        private string dialog;
        private bool show;
        public string Dialog
        {
            get { return dialog; }
        }

        public bool Show
        {
            get { return show; }
        }

    }
}
