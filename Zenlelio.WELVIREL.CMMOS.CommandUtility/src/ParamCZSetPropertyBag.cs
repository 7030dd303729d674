/*
 * Holds one string for a property-bag job, either passed in directly or taken from a parsed
 * command whose parameter list must contain exactly one string.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZSetPropertyBag : JobParameters
    {
        private string propertyBag;

        public ParamCZSetPropertyBag(JobTag tag, ReceiveJobResponseDelegate responseDelegate,string pBag) :base(tag,responseDelegate)
        {
            propertyBag = pBag;
        }

        public ParamCZSetPropertyBag(JobTag tag,ReceiveJobResponseDelegate responseDelegate,CommandParameter[] parameters) : base (tag,responseDelegate)
        {
                // Both checks run before any indexing, so parameters[0] is read only when there is
                // exactly one parameter and it is a string.
                ParameterUtility.AssertExactParameterCount(parameters, 1);
                ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
                propertyBag = parameters[0].StringValue;
                }

        public string PropertyBag
        {
            get { return propertyBag; }
        }


    }
}
