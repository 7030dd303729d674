/*
 * Event asking the GUI to show a message dialog with instruction, text, optional details, icon and
 * answer buttons. Every constructor ends in the first one, which stores all fields; the others
 * only fix the icon to None, awaitsTouch to false or details to null. CreateResponse sends the
 * dialog under event tag 9683, always with Guid and Icon, and with the other properties only when
 * present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI
{
    public class ServerEventCZGUIShowDialog : ServerEventCZGUI
    {
        protected bool _AwaitsTouch;

        /// <summary>
        /// Primary constructor. The GUID passed in is the response ID the helper has registered.
        /// </summary>
        public ServerEventCZGUIShowDialog(Guid guid, string instruction, InfoValue[] instructionAdditionalValues, string text, InfoValue[] textAdditionalValues,
            List<CZDialogResult> possibleResults, CZGUIIcons icon = CZGUIIcons.None, bool awaitsTouch = false, string questionText = null, string[] details = null) : base("ServerEventCZGUIShowDialog", guid)
        {
            _Instruction = instruction;
            _InstructionAdditionalValues = instructionAdditionalValues;
            _MessageText = text;
            _MessageTextAdditionalValues = textAdditionalValues;
            _PossibleAnswers = possibleResults;
            _Details = details;
            _Icon = icon;
            _QuestionText = questionText;
            _AwaitsTouch = awaitsTouch;
        }

        /// <summary>
        /// Picked by the helper call that passes false without an icon, so the icon becomes None.
        /// </summary>
        public ServerEventCZGUIShowDialog(Guid guid, string instruction, InfoValue[] instructionAdditionalValues, string text, InfoValue[] textAdditionalValues,
            List<CZDialogResult> possibleResults, bool awaitsTouch, string questionText = null) : this(guid, instruction, instructionAdditionalValues, text, 
                textAdditionalValues, possibleResults, CZGUIIcons.None, awaitsTouch, questionText)
        {
        }

        /// <summary>
        /// Icon overload: awaitsTouch is false and details is null.
        /// </summary>
        public ServerEventCZGUIShowDialog(Guid guid, string instruction, InfoValue[] instructionAdditionalValues, string text, InfoValue[] textAdditionalValues, 
            List<CZDialogResult> possibleResults, CZGUIIcons icon, string questionText = null) : this (guid, instruction, instructionAdditionalValues, text, 
                textAdditionalValues, possibleResults, icon, false, questionText)
        {
        }

        public ServerEventCZGUIShowDialog(Guid guid, string instruction, InfoValue[] instructionAdditionalValues, string text, InfoValue[] textAdditionalValues,
            List<CZDialogResult> possibleResults, CZGUIIcons icon, bool awaitsTouch, string questionText = null) : this(guid, instruction, instructionAdditionalValues, 
                text, textAdditionalValues, possibleResults, icon, awaitsTouch, questionText, (string[])null)
        {
        }
        
        public override string ToString()
        {
            return "ServerEventCZGUIShowDialog [Guid=" + _Guid.ToString() + "]";
        }

        public bool AwaitsTouch
        {
            get { return _AwaitsTouch; }
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            List<Property> propertyList = new List<Property>();
            propertyList.Add(new PropertyStringValue(_KeyGuid, _Guid.ToString()));

            // The instruction is sent only when non-empty, and its additional values only when the
            // array has items.
            if (!string.IsNullOrEmpty(_Instruction))
            {
                propertyList.Add(new PropertyStringValue(_KeyInstruction, Instruction));
            }
            if (_InstructionAdditionalValues != null && _InstructionAdditionalValues.Any())
            {
                propertyList.Add(new PropertyMixedArray(_KeyInstructionAddition, _InstructionAdditionalValues));
            }

            if (!string.IsNullOrEmpty(_MessageText))
            {
                // Double quotes are stripped from the text before sending, so Press "Start" now
                // arrives as Press Start now.
                propertyList.Add(new PropertyStringValue(_KeyMessageText, MessageText.Replace("\"", string.Empty)));
            }
            // Unlike the instruction values, text values are sent whenever the array is non-null,
            // even when it is empty.
            if (_MessageTextAdditionalValues != null)
            {
                propertyList.Add(new PropertyMixedArray(_KeyMessageTextAddition, _MessageTextAdditionalValues));
            }

            if (_Details != null)
            {
                propertyList.Add(new PropertyStringArray(_KeyMessageDetails, _Details));
            }

            // The icon is always sent as its enum name, None included.
            propertyList.Add(new PropertyStringValue(_KeyIcon, _Icon.ToString()));
            
            // A non-null answer list adds the Buttons property built by GetButtonChoices.
            if (_PossibleAnswers != null)
            {
                propertyList.Add(GetButtonChoices());
            }
            return new JobResponseEventProperties(JobTag.CreateEventTag(9683), Name, propertyList.ToArray());
        }

        /// <summary>
        /// Returns the enum names of the possible answers in order; requires a non-null answer
        /// list.
        /// </summary>
        private List<string> GetPossibleAnswersAsStringList()
        {
            List<string> list = new List<string>();

            foreach (var item in _PossibleAnswers)
            {
                list.Add(item.ToString());
            }

            return list;
        }

        public string Instruction
        {
            get { return _Instruction; }
        }

        public string MessageText
        {
            get { return _MessageText; }
        }

        public List<CZDialogResult> PossibleAnswers
        {
            get
            { return _PossibleAnswers; }
        }

        /// <summary>
        /// Builds a new list on every read, so changes to it do not affect the event.
        /// </summary>
        public List<string> PossibleAnswersStringList
        {
            get
            { return GetPossibleAnswersAsStringList(); }
        }
    }
}
