using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{    //! Flags to control the execution mode of a Job.
    /*! SyncPoint: All jobs until now must finish before this Job gets run. 
		No new job is started until this one is finished.
        \sa Job
     */
    [Flags]
    public enum JobControlFlags
    {
        //! Run job normally.
        Normal = 0,

        /// <summary>
        /// Every value is a single bit, so they can be combined with |. Normal (0) matches every
        /// HasFlag test, so check it with ==.
        /// </summary>
        SyncPoint = 1,

        Neutral = 2,

        Fast = 4,

        CZSpecial = 8,

        NocheckSessionState = 16,

        PerformsClearAllErrors = 32,

        PerformsAbort = 64,

        PerformsPause = 128,

        AllTagsAllowed = 256,

        PerformsContinue = 512,

        PerformsClearAllErrorsAndEnableUser = 1024,

        CZGUIJob = 2048,

        MDM = 4096,

        NoMachineNeeded = 8192,

        MachineControl = 16384,

        //Man muss sich die Tatsache merken, dass der Job überspringt die Lock oben.
        ExecuteDirectly = 32768,

        AllowedInErrorState = 65536,

        //indicated that a job is allowed without a license
        AllowedWithoutLicense = 131072

    }
}
