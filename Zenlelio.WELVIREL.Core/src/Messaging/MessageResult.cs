/*
 * Groups the answer sets for message prompts: OK/Abort, Retry/Abort, Retry/Ignore/Abort, Yes/No
 * and Yes/No/Abort.
 */
namespace Zenlelio.WELVIREL.Messaging
{
    public static class MessageResult
    {
        public enum ECommit
        {
            OK,
            /// <summary>
            /// Abort is named in several nested enums, so qualify it, e.g.
            /// MessageResult.ERetry.Abort.
            /// </summary>
            Abort
        }

        public enum ERetry
        {
            Retry,
            Abort
        }

        public enum ERetryIgnore
        {
            Retry,
            Ignore,
            Abort
        }

        public enum EQuery
        {
            Yes,
            No
        }

        public enum EQueryAbort
        {
            Yes,
            No,
            Abort
        }
    }
}
