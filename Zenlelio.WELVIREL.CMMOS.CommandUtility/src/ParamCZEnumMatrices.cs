/*
 * Describes a job that enumerates matrices, optionally limited by a CsyTransformation value;
 * ParameterAvailable tells readers whether such a value was supplied.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZEnumMatrices : JobParameters
    {
        /// <summary>
        /// The enum field alone cannot show absence: when no value is given, transformation keeps
        /// its default, and readers must ignore it whenever this flag is false.
        /// </summary>
        private bool parameterAvailable;
        private CsyTransformation transformation;

        public ParamCZEnumMatrices(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CsyTransformation transformation)
            : base(tag, responseDelegate)
        {
            this.transformation = transformation;
            parameterAvailable = true;
        }

        public ParamCZEnumMatrices(JobTag tag, ReceiveJobResponseDelegate responseDelegate)
            : base(tag, responseDelegate)
        {
            parameterAvailable = false;
        }

        public ParamCZEnumMatrices(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParameterCountRange(parameters, 0, 1);

            // An empty list or a null first entry both mean no transformation. Otherwise the entry
            // must be a symbol whose text names a CsyTransformation member; the assertion returns
            // it as an object, which is then cast.
            if (parameters.Length > 0 && parameters[0] != null)
            {
                ParameterUtility.AssertParameterType(parameters, CommandParameterType.Symbol);
                this.transformation = (CsyTransformation)ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue, typeof(CsyTransformation));
                parameterAvailable = true;
            }
            else parameterAvailable = false;
        }

        public bool ParameterAvailable { get { return parameterAvailable; } }

        public CsyTransformation Transformation { get { return transformation; } }
    }
}
