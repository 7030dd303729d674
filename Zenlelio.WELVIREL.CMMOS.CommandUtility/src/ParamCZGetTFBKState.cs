/*
 * Keeps a correction-type string only when it exactly matches one of the 18 entries in
 * ValidArguments. Any other value, null included, leaves the stored value as the empty string.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetTFBKState : JobParameters
    {
        private string caaCorrectionType;

        /// <summary>
        /// These are the 18 accepted values. They are compared with ==, which is ordinal and
        /// case-sensitive.
        /// </summary>
        private readonly string[] ValidArguments = new string[]
        {"xTx", "xTy", "xTz", "xRx", "xRy", "xRz", "yTx", "yTy", "yTz", "yRx", "yRy", "yRz", "zTx", "zTy",
            "zTz", "zRx", "zRy", "zRz"}; 

        public ParamCZGetTFBKState(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            string caaCorrectionType)
           : base(tag, responseDelegate)
        {
            // Starting from "" means that a non-matching input such as "XTX" (wrong case) or null
            // stores "".
            this.caaCorrectionType = "";
            foreach (string s in ValidArguments)
            {
                if (caaCorrectionType == s)
                {
                    this.caaCorrectionType = caaCorrectionType;
                }
            }
        }

        public ParamCZGetTFBKState(JobTag tag, ReceiveJobResponseDelegate responseDelegate, 
            CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Count and type are asserted, but an unlisted string is not rejected; it simply
            // stores "". The loop does not stop at the first match, but all entries are distinct,
            // so at most one assignment happens.
            ParameterUtility.AssertExactParameterCount(parameters,1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            caaCorrectionType = "";
            foreach (string s in ValidArguments)
            {
                if (parameters[0].StringValue == s)
                {
                    this.caaCorrectionType = parameters[0].StringValue;
                }
            }
        }

        public string CAACorrectionType { get { return caaCorrectionType; } }

    }
}
