/*
 * Holds one CsyTransformation value for a job, given as an enum value or parsed from a symbol
 * parameter.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsGetCsyTransformation : JobParameters
    {
        public ParamsGetCsyTransformation(JobTag tag,
                                          ReceiveJobResponseDelegate responseDelegate,
                                          CsyTransformation transformation)
            : base(tag, responseDelegate)
        {
            this.transformation = transformation;
        }

        public ParamsGetCsyTransformation(JobTag tag,
                                          ReceiveJobResponseDelegate responseDelegate,
                                          CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, 
                                                 CommandParameterType.Symbol);
            // The symbol text is passed with the enum type to
            // ParameterUtility.AssertEnumSymbolCorrectness, and the returned object is cast to
            // CsyTransformation, so the stored value comes from that call and not from the raw
            // text; the unboxing cast only succeeds if the call returns a value of that enum type.
            transformation = (CsyTransformation)ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue,
                                                                                             typeof(CsyTransformation));
        }

        private CsyTransformation transformation;

        public CsyTransformation Transformation
        {
            get { return transformation; }
        }
    }
}
