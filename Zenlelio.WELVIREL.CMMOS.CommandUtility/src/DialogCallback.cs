/*
 * Holds one dialog's state and result and lets a thread wait for it to finish. SetCompleted marks
 * the state and signals _StateSet. Cancel stores Cancel and marks Completed without signaling; the
 * wait loop notices this through its state check. SetResult only stores the value that Result
 * reads back.
 */
using System;
using System.Threading;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class DialogCallback
    {
        private DialogCallbackState _State;

        private CZDialogResult _Result;

        private ManualResetEvent _StateSet = new ManualResetEvent(false);

        public void SetExecuting()
        {
            _State = DialogCallbackState.Executing;
        }

        public void SetCompleted()
        {
            _State = DialogCallbackState.Completed;
            _StateSet.Set();
        }

        public void Cancel()
        {
            SetResult(CZDialogResult.Cancel);
            _State = DialogCallbackState.Completed;
        }

        /// <summary>
        /// Stores the result from guidialog for temporarily usage.
        /// </summary>
        /// <param name="result"></param>
        public void SetResult(CZDialogResult result)
        {
            _Result = result;
        }

        public bool WaitForCompleted()
        {
            bool abort = false;
            EventWaitHandle shutdown = new EventWaitHandle(false, EventResetMode.ManualReset, "DMEServerShutdown");
            // Polls in 5 ms slices, checking completion first and then the machine-wide named
            // DMEServerShutdown event, which is opened or created here. Returns true only when
            // shutdown comes first; if both are set, completion wins.
            while (_State != DialogCallbackState.Completed)
            {
                if (_StateSet.WaitOne(new TimeSpan(0, 0, 0, 0, 5)))
                {
                    break;
                }
                if (shutdown.WaitOne(new TimeSpan(0, 0, 0, 0, 5)))
                {
                    abort = true;
                    break;
                }
            }

            return abort;
        }

        /// <summary>
        ///   Gets the dialogs result.
        /// </summary>
        public CZDialogResult Result
        {
            get
            {
                return _Result;
            }
        }
    }
}
