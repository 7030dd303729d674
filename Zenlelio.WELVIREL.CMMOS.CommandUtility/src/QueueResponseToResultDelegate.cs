using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! Delegate for the response job.
    /*! \param response The job response to be queued.
		\param responseDelegate Delegate which receives the job response.
    */
    public delegate void QueueResponseToResultDelegate(JobResponse response, ReceiveJobResponseDelegate responseDelegate);
}
