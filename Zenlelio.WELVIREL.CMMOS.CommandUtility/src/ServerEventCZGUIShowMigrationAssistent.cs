using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Dialog for the migration assistant with an instruction, a text and button choices.
    /// </summary>
    sealed class ServerEventCZGUIShowMigrationAssistent : ServerEventCZGUI
    {
        /// <summary>
        /// As in the progress dialog, the message goes out under the shared message key and the
        /// text after it under this one; both read "Text", so the order tells them apart.
        /// </summary>
        private static readonly String _KeyText = "Text";
        private readonly String _Text;

        public ServerEventCZGUIShowMigrationAssistent(Guid guid, String message, String instruction, String text, List<CZDialogResult> possibleResults, string questionText = null)
          : base("ServerEventCZGUIShowMigrationAssistent", guid)
        {
            _MessageText = message;
            _Instruction = instruction;
            _Text = text;
            _PossibleAnswers = possibleResults;
            _QuestionText = questionText;
        }

        public override string ToString()
        {
            return "ServerEventCZGUIShowMigrationAssistent [Guid=" + _Guid.ToString() + "]";
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            List<Property> properties = new List<Property>();

            properties.Add(new PropertyStringValue(_KeyGuid, _Guid.ToString()));

            if (!String.IsNullOrEmpty(_MessageText))
            {
                properties.Add(new PropertyStringValue(_KeyMessageText, _MessageText));
            }

            if (!String.IsNullOrEmpty(_Instruction))
            {
                properties.Add(new PropertyStringValue(_KeyInstruction, _Instruction));
            }

            // The text is sent with all double quotes removed.
            if (!String.IsNullOrEmpty(_Text))
            {
                properties.Add(new PropertyStringValue(_KeyText, _Text.Replace("\"", "")));
            }

            // Without possible answers no button property is sent.
            if (_PossibleAnswers != null)
            {
                properties.Add(GetButtonChoices());
            }

            return new JobResponseEventProperties(JobTag.CreateEventTag(9683), Name, properties.ToArray());
        }

    }
}
