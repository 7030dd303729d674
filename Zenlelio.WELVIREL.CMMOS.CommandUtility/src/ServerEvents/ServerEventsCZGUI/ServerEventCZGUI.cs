/*
 * Base for the GUI server events. It keeps the event GUID, the dialog fields that subclasses fill
 * in, and the property key names they send. The base CreateResponse sends only the GUID under
 * event tag 1111, and subclasses override it with their own property list. GetButtonChoices turns
 * the possible answers into the Buttons property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI
{
    public class ServerEventCZGUI : ServerEvent
    {
        protected static readonly string _KeyGuid = "Guid";
        protected static readonly string _KeyKey = "Key";
        protected static readonly string _KeyCaption = "Caption";
        protected static readonly string _KeyCaptionAddition = "CaptionAddition";
        protected static readonly string _KeyInstruction = "Instruction";
        protected static readonly string _KeyImage = "Image";
        protected static readonly string _KeyInstructionAddition = "InstructionAddition";
        protected static readonly string _KeyMessageText = "Text";
        protected static readonly string _KeyMessageTextAddition = "TextAddition";

        protected static readonly string _KeyMessageDetails = "Details";


        protected static readonly string _KeyButtons = "Buttons";
        protected static readonly string _KeyIcon = "Icon";

        protected string _Key = string.Empty;
        protected Guid _Guid;
        protected string _Caption = string.Empty;
        protected string[] _Details;
        protected InfoValue[] _CaptionAdditionalValues;
        protected string _Instruction = string.Empty;
        protected InfoValue[] _InstructionAdditionalValues;
        protected string _QuestionText;
        protected string _MessageText = string.Empty;
        protected InfoValue[] _MessageTextAdditionalValues;
        protected List<CZDialogResult> _PossibleAnswers;
        protected CZGUIIcons _Icon;

        /// <summary>
        /// Every GUI event is registered for the UserInterfaceControl usage role.
        /// </summary>
        public ServerEventCZGUI(string name, Guid guid) : base(name, true, false, true, true, new List<UsageRoles> { UsageRoles.UserInterfaceControl })
        {
            _Guid = guid;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] propertyList = new Property[1] { new PropertyStringValue(_KeyGuid, _Guid.ToString()) };
            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, propertyList);
        }

        public override string ToString()
        {
            // Subclasses override ToString.
            return "ServerEventCZGUI [Guid=" + _Guid.ToString() + "]";
        }

        /// <summary>
        /// Each answer becomes an InfoValue holding its enum name, in list order; for example, OK
        /// and Cancel give Buttons = [OK, Cancel]. A null or empty answer list gives null rather
        /// than an empty array.
        /// </summary>
        protected PropertyMixedArray GetButtonChoices()
        {
            PropertyMixedArray result = null;
            List<InfoValue> buttonEnumStringChoises = new List<InfoValue>();
            if (_PossibleAnswers != null)
            {
                for (int i=0; i<_PossibleAnswers.Count; i++)
                {
                    buttonEnumStringChoises.Add(new InfoValue(_PossibleAnswers[i].ToString(), true));
                }
            }
            if(buttonEnumStringChoises.Count>0)
            {
                result = new PropertyMixedArray(_KeyButtons, buttonEnumStringChoises.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Identifies the event itself. For dialogs the helper sets it to the response ID that
        /// FindResponseWithIdAndSetResult looks up.
        /// </summary>
        public Guid GUID
        {
            get
            {
                return _Guid;
            }
        }
    }
}
