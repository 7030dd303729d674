/*
 * Builds a client dialog event carrying a key, caption, instruction and message text, each with
 * optional extra values, plus an icon and the allowed answer buttons. The constructor only stores
 * its arguments. CreateResponse later turns the stored values into a list of named properties and
 * wraps them in an event response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI
{
	/// <summary>
	/// This event is used to create a message box on client side
	/// </summary>
	public class ServerEventCZGUIEditorNextStep : ServerEventCZGUI
	{
		public ServerEventCZGUIEditorNextStep(
			string key,
			Guid guid,
			string caption,
			InfoValue[] captionAdditionalValues,
			string instruction,
			InfoValue[] instructionAdditionalValues,
			string text,
			InfoValue[] textAdditionalValues,
			List<CZDialogResult> possibleResults)
				: base("ServerEventCZGUIEditorNextStep", guid)
		{
			_Key = key;
			_Caption = caption;
			_CaptionAdditionalValues = captionAdditionalValues;
			_Instruction = instruction;
			_InstructionAdditionalValues = instructionAdditionalValues;
			_MessageText = text;
			_MessageTextAdditionalValues = textAdditionalValues;
			_PossibleAnswers = possibleResults;
		}

		protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			// The guid property is always present and always first; every other text part is added
			// only when it is set.
			List<Property> properties = new List<Property>() { new PropertyStringValue(ServerEventCZGUI._KeyGuid, _Guid.ToString()) };
			// Null and empty strings are both skipped, so an empty caption sends no caption
			// property at all.
			if (!string.IsNullOrEmpty(_Key))
			{
				properties.Add(new PropertyStringValue(ServerEventCZGUI._KeyKey, _Key));
			}

			if (!string.IsNullOrEmpty(_Caption))
			{
				properties.Add(new PropertyStringValue(ServerEventCZGUI._KeyCaption, _Caption));
			}
			// Additional value arrays are checked only for null, so an empty array still adds an
			// empty mixed array property.
			if (_CaptionAdditionalValues != null)
			{
				properties.Add(new PropertyMixedArray(ServerEventCZGUI._KeyCaptionAddition, _CaptionAdditionalValues));
			}

			if (!string.IsNullOrEmpty(_Instruction))
			{
				properties.Add(new PropertyStringValue(ServerEventCZGUI._KeyInstruction, _Instruction));
			}
			if (_InstructionAdditionalValues != null)
			{
				properties.Add(new PropertyMixedArray(ServerEventCZGUI._KeyInstructionAddition, _InstructionAdditionalValues));
			}

			if (!string.IsNullOrEmpty(_MessageText))
			{
				properties.Add(new PropertyStringValue(ServerEventCZGUI._KeyMessageText, _MessageText));
			}
			if (_MessageTextAdditionalValues != null)
			{
				properties.Add(new PropertyMixedArray(ServerEventCZGUI._KeyMessageTextAddition, _MessageTextAdditionalValues));
			}

			// The icon is always sent, as its enum member name.
			properties.Add(new PropertyStringValue(ServerEventCZGUI._KeyIcon, _Icon.ToString()));

			// Button choices are added only when a list of possible answers was given; a null list
			// sends no button property.
			if (_PossibleAnswers != null)
			{
				properties.Add(GetButtonChoices());
			}

			// A new event tag with a fixed number is created on each call and is not stored.
			return new JobResponseEventProperties(
				JobTag.CreateEventTag(9683),
				Name,
				properties.ToArray());
		}
	}
}
