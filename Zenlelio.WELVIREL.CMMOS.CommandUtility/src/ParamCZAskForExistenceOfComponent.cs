/*
 * Job parameters naming one AvailableComponents member, either passed as the enum or taken from a
 * single Symbol argument.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZAskForExistenceOfComponent : JobParameters
    {
        private AvailableComponents _AvailableComponent;

        public ParamCZAskForExistenceOfComponent(JobTag tag, ReceiveJobResponseDelegate responseDelegate, AvailableComponents availableComponent)
            : base(tag, responseDelegate)
        {
            _AvailableComponent = availableComponent;
        }

        public ParamCZAskForExistenceOfComponent(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // A range of 1 to 1 means exactly one argument; the following type check then requires
            // that argument to be a Symbol.
            ParameterUtility.AssertParameterCountRange(parameters, 1, 1);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Symbol);
            // The assertion's return value is cast straight to the enum, so the call both checks
            // the symbol text and supplies the converted member.
            _AvailableComponent = (AvailableComponents)ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue, typeof(AvailableComponents));
        }

        public AvailableComponents Component
        {
            get
            {
                return _AvailableComponent;
            }
        }
    }
}
