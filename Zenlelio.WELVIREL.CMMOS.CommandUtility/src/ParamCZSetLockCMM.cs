using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer SetLockCMM
    /// </summary>
    public class ParamCZSetLockCMM:JobParameters
    {
        private bool lockCMMStatus;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SetLockCMM
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="lockCMMStatus">der Sperrstatus dieser Aktion</param>
        public ParamCZSetLockCMM(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool lockCMMStatus)
            : base(tag, responseDelegate)
        {
            this.lockCMMStatus = lockCMMStatus;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SetLockCMM
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">die Parameter ab Position 2</param>
        public ParamCZSetLockCMM(JobTag tag,ReceiveJobResponseDelegate responseDelegate,CommandParameter[] parameters) :base(tag,responseDelegate)
        {
            // Exactly one numerical parameter is required.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertMixedParameterTypes(parameters, CommandParameterType.Numerical);
            // Only exactly 1 locks; 0, 2, 0.5 and every other value give false.
            if (parameters[0].NumberValue == 1)
                lockCMMStatus = true;
            else
                lockCMMStatus = false;
        }
        public bool LockCMMStatus
        {
            get
            {
                return lockCMMStatus;
            }
        }
    }
}
