/*
 * Holds a source and a destination file name for a job. They come either from two typed strings or
 * from a command parameter array.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetCAAFromCMM : JobParameters
    {
        private string sourceCAAFilename;
        private string destinationCAAFilename;

        public ParamCZGetCAAFromCMM(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string sourceCAAFilename, string destinationCAAFilename)
           : base(tag, responseDelegate)
        {
            this.sourceCAAFilename = sourceCAAFilename;
            this.destinationCAAFilename = destinationCAAFilename;
        }

        public ParamCZGetCAAFromCMM(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
           : base(tag, responseDelegate)
        {
            // The array must hold exactly two parameters, both of string type. The mapping is by
            // position: index 0 is the source and index 1 is the destination.
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.sourceCAAFilename = parameters[0].StringValue;
            this.destinationCAAFilename = parameters[1].StringValue;
        }

        public string SourceCAAFilename { get { return sourceCAAFilename; } }
        public string DestinationCAAFilename { get { return destinationCAAFilename; } }

    }
}
