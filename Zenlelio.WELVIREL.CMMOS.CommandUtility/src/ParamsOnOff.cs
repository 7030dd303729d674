/*
 * Job parameters holding an On or Off mode parsed from text, given directly or as the single
 * argument of a command.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsOnOff : JobParameters
    {
        public enum Modes
        {
            On,
            Off
        }

        private readonly Modes _mode;

        public ParamsOnOff(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string parameter) : base(tag, responseDelegate)
        {
            // Matching is case-insensitive after the assertion, so off yields Off. Should TryParse
            // still fail, _mode stays at its default, On, which has value 0.
            ParameterUtility.AssertEnumSymbolCorrectness(parameter, typeof(Modes));
            if (Enum.TryParse(parameter, true, out Modes mode))
            {
                _mode = mode;
            }
        }

        public ParamsOnOff(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one argument is required, and it is read through its StringValue.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue, typeof(Modes));
            if (Enum.TryParse(parameters[0].StringValue, true, out Modes mode))
            {
                _mode = mode;
            }
        }

        public Modes Mode
        {
            get { return _mode; }
        }
    }
}
