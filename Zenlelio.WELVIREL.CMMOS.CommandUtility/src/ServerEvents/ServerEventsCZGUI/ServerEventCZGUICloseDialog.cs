/*
 * Event telling the GUI to close a dialog. Its own GUID is fresh, while guidDialogToClose holds
 * the dialog's response ID. CreateResponse sends both GUIDs under event tag 1111, the same tag the
 * base event uses.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI
{
    public class ServerEventCZGUICloseDialog : ServerEventCZGUI
    {
        protected Guid _GuidDialogToClose;
        protected CMMMeasPoint _ProbingPosition;

        public ServerEventCZGUICloseDialog(Guid guid, Guid guidDialogToClose) : base("ServerEventCZGUICloseDialog", guid)
        {
            _GuidDialogToClose = guidDialogToClose;
        }

        /// <summary>
        /// Used when a probe hit closes touch-waiting dialogs.
        /// </summary>
        public ServerEventCZGUICloseDialog(Guid guid, Guid guidDialogToClose, CMMMeasPoint probingPosition) : base("ServerEventCZGUICloseDialog", guid)
        {
            _GuidDialogToClose = guidDialogToClose;
            _ProbingPosition = probingPosition;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] propertyList = new Property[2]
            {
                new PropertyStringValue("Guid", _Guid.ToString()),
                new PropertyStringValue("GuidDialogToClose", _GuidDialogToClose.ToString())
            };

            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, propertyList);
        }
    }
}
