/*
 * Job parameters selecting the All or Act mode from text, given either directly or as the single
 * argument of a command.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZGetCAAFile : JobParameters
    {
        public enum Modes
        {
            All,
            Act
        }

        private readonly Modes _mode;

        public ParamsCZGetCAAFile(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string parameter) : base(tag, responseDelegate)
        {
            // The assertion runs first, then Enum.TryParse matches case-insensitively, so act or
            // ACT both give Act. If TryParse fails, _mode keeps its default, All, the first
            // member.
            ParameterUtility.AssertEnumSymbolCorrectness(parameter, typeof(Modes));
            if (Enum.TryParse(parameter, true, out Modes mode))
            {
                _mode = mode;
            }
        }

        public ParamsCZGetCAAFile(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Requires exactly one argument and reads its StringValue, then follows the same
            // checks as the string constructor.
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
