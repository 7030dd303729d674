/*
 * Holds the parameters for setting properties: an array of Property objects, given directly or
 * built by ParameterUtility.GetProperties from command parameters that have first gone through
 * AssertParametersExist and AssertParameterMethodsWithValue.
 */
using System.Reflection;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsSetProp : JobParameters
    {
        Property[] properties;

        public ParamsSetProp(JobTag tag, ReceiveJobResponseDelegate responseDelegate, Property[] properties)
            : base(tag, responseDelegate)
        {
            this.properties = properties;
        }

        public ParamsSetProp(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Both checks run before the conversion, so GetProperties works only on parameters
            // that have passed them.
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            this.properties = ParameterUtility.GetProperties(parameters);
        }

        public Property[] Properties
        {
            get
            {
                return properties;
            }
        }
    }
}
