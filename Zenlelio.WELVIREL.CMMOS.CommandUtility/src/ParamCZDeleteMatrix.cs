/*
 * Wraps the name of a matrix to delete, given directly or parsed from a command parameter list
 * that must hold exactly one string entry.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZDeleteMatrix : JobParameters
    {

        private string matrixName;

        public ParamCZDeleteMatrix(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string matrixName)
            : base(tag, responseDelegate)
        {
            this.matrixName = matrixName;
        }

        public ParamCZDeleteMatrix(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Any count other than one, or a non-string entry, is rejected before the name is
            // read.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            matrixName = parameters[0].StringValue;
        }

        public string MatrixName
        {
            get { return matrixName; }
        }
    }
}
