/*
 * Holds the parameters for deleting a volume of interest, identified by a single string kept in
 * guid. The array constructor requires exactly one String parameter and stores it without parsing
 * it as a Guid.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZDeleteVolumeOfInterest : JobParameters
    {
        string guid;

        public ParamsCZDeleteVolumeOfInterest(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string guid)
            : base(tag, responseDelegate)
        {
            this.guid = guid;
        }

        public ParamsCZDeleteVolumeOfInterest(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            // Kept as text, so any string is accepted here as the identifier.
            guid = parameters[0].StringValue;
        }

        public string Guid
        {
            get
            {
                return guid;
            }
        }
    }
}
