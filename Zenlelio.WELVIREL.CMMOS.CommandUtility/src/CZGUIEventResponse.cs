using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;

using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{

    /// <summary>
    /// A CZGUIEventResponse contains the possible results for the dialog that should be opened
    /// Before sending the events for reporting to client (which starts the dialogs at the clints), 
    /// a <see cref="CZGUIEventResponse"/> has to be resisitered at the <see cref="IServerEventStorage"/>
    /// </summary>
    public class CZGUIEventResponse
    {
        private List<CZDialogResult> _PossibleAnswers;
        private Hashtable _AdditionalInfosFromClient;
        private DialogCallback _DialogCallback;
        private ServerEventCZGUI _ActualEvent;
        private bool _Abort;
        /// <summary>
        /// _StateChanged, _DialogOpened, _ResponseIsSet and _LockThis are set or held here but
        /// never waited on or locked within this class.
        /// </summary>
        ManualResetEvent _StateChanged = new ManualResetEvent(false);
        ManualResetEvent _DialogOpened = new ManualResetEvent(false);
        object _LockThis = new object();
        CZDialogResult _DialogResult = CZDialogResult.InitialUnknown;
        Guid _Guid = System.Guid.Empty;
        ManualResetEvent _ResponseIsSet = new ManualResetEvent(false);

        /// <summary>
        /// This overload leaves PossibleAnswers null, so readers must allow for that.
        /// </summary>
        internal CZGUIEventResponse(DialogCallback dialogCallback)
        {
            _Guid = System.Guid.NewGuid();
            _DialogCallback = dialogCallback;
        }

        internal CZGUIEventResponse(DialogCallback dialogCallback, List<CZDialogResult> possibleanswers)
        {
            _Guid = System.Guid.NewGuid();
            _DialogCallback = dialogCallback;
            _PossibleAnswers = possibleanswers;
        }

        /// <summary>
        /// Blocks the calling thread until the callback completes or is cancelled. An abort or a
        /// true result from the wait throws ManualAbortException instead of returning a result.
        /// </summary>
        public CZDialogResult WaitForResponse(ServerEventCZGUI eventToSend)
        {
            _ActualEvent = eventToSend;
            // warten, bis Dialog geschlossen wurde, oder Abbruch kommt
            bool result = _DialogCallback.WaitForCompleted();

            // bei Aufruf eines Eventhandlers kam Cancel
            if (_Abort | result)
               throw new ManualAbortException("Dialog is aborted");

            _DialogResult = _DialogCallback.Result;
            return _DialogResult;
        }

        /// <summary>
        /// The flag is set before Cancel, so a waiter woken by the cancel already sees _Abort as
        /// true and throws.
        /// </summary>
        internal void Abort()
        {
            _Abort = true;
            _DialogCallback.Cancel();
        }

        /// <summary>
        /// DialogIsOpened does not mark the callback as completed, so a waiting WaitForResponse
        /// keeps waiting until the user's actual selection arrives.
        /// </summary>
        public void SetDialogResult(CZDialogResult result)
        {
            _DialogResult = result;
            _DialogCallback.SetResult(result);

            if (_DialogResult == CZDialogResult.DialogIsOpened)
            {
                _DialogOpened.Set();
            }
            else if (_DialogResult != CZDialogResult.InitialUnknown)
            {
                //Signal das Verhalten gesendet wurde
                _StateChanged.Set();
            }

            // Completion is signalled last, after the result is stored, so a woken waiter reads
            // the new result.
            if (_DialogResult != CZDialogResult.DialogIsOpened)
                _DialogCallback.SetCompleted();
        }

        public void SetResult(Hashtable result)
        {
            _AdditionalInfosFromClient = result;
        }

        /// <summary>
        /// Gets the ID
        /// </summary>
        public Guid ID
        {
            get { return _Guid; }
        }

        /// <summary>
        /// Gets the event which was sent 
        /// </summary>
        public ServerEventCZGUI ActualEvent
        {
            get { return _ActualEvent; }
        }

        /// <summary>
        /// Gets the possible Answers for the sent dialog
        /// </summary>
        public List<CZDialogResult> PossibleAnswers
        {
            get { return _PossibleAnswers; }
        }

        /// <summary>
        /// Gets the result, what the user has selected in the dialog opened at the client
        /// </summary>
        public CZDialogResult DialogResult
        {
            get { return _DialogResult; }
        }

        /// <summary>
        /// Gets informations which are sent from the client; empty when the client sent none
        /// </summary>
        public Hashtable AdditionalInformationsFromClient
        {
            get { return _AdditionalInfosFromClient ?? new Hashtable(); }
        }
    }
}
