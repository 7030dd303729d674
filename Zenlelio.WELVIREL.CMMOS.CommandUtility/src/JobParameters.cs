/*
 * Base class of every job parameter object here: it stores the job's tag and the delegate that
 * receives the job's responses, both fixed at construction and read-only afterwards.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class JobParameters
    {
        JobTag tag;
        ReceiveJobResponseDelegate responseDelegate;

        public JobParameters(JobTag tag, ReceiveJobResponseDelegate responseDelegate)
        {
            this.tag = tag;
            this.responseDelegate = responseDelegate;
        }

        public JobTag Tag
        {
            get
            {
                return tag;
            }
        }

        public ReceiveJobResponseDelegate ResponseDelegate
        {
            get
            {
                return responseDelegate;
            }
        }

        /// <summary>
        /// Returns object's default text, which is the full name of the runtime type.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
