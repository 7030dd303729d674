/*
 * Holds the property names for a scan-report job. They come either as a ready string array or from
 * parsed command parameters, which are checked to exist and to be of the MethodSimple type before
 * the names are extracted. The array is then handed out unchanged through Properties.
 */
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsOnScanReport: JobParameters
    {
        #region Properties

        private string[] properties;

        #endregion

        #region c'tor

        public ParamsOnScanReport(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string[] properties)
            : base(tag, responseDelegate)
        {
            // The caller's array reference is stored, not copied, so any later change the caller
            // makes to it shows through Properties; a null array is stored as null.
            this.properties = properties;
        }

        public ParamsOnScanReport(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);

            // GetPropertyNames runs only after both checks above, so it only ever sees parameters
            // that passed them.
            this.properties = ParameterUtility.GetPropertyNames(parameters);
        }

        #endregion

        #region Accessors

        public string[] Properties { get { return properties; } }

        #endregion
    }
}
