using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer SetSpecificToolPars
    /// </summary>
    public class ParamsCZSetSpecificToolPars : JobParameters
    {
        private SpecificToolParam _param;
        private object[] _args;

        
        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer <c>SetSpecificToolPars</c>.
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="param">der zu setzende Parametertyp</param>
        /// <param name="args">die Werte des Parameters</param>
        public ParamsCZSetSpecificToolPars(JobTag tag, ReceiveJobResponseDelegate responseDelegate, SpecificToolParam param, object[] args)
            : base(tag, responseDelegate)
        {
            _param = param;
            _args = args;
        }


        public ParamsCZSetSpecificToolPars(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            :base(tag, responseDelegate)
        {
            // This needs exactly two parameters: a method-numerical one that names the parameter
            // type, and a multi-parameter one that holds the values.
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertMixedParameterTypes(parameters, CommandParameterType.MethodNumerical,CommandParameterType.MethodMultiParam);
            // The number selects the SpecificToolParam member; it is cast without a range check.
            _param = (SpecificToolParam)(int)parameters[0].NumberValue;
            // The argument array is taken over from the command parameter as is.
            _args = parameters[1].Parameters;
        }
    

        /// <summary>
        /// Gets ParameterType
        /// </summary>
        public SpecificToolParam param
        {
            get { return _param; }
        }

        /// <summary>
        /// Gets Parameters
        /// </summary>
        public object[] Args
        {
            get { return _args; }
        }
    }
}
