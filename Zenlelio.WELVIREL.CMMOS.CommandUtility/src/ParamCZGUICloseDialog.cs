/*
 * Carries the parameters of a dialog-close job: a GUID, a result string and an optional table of
 * further information. The job tag and response delegate are passed up to JobParameters. The
 * values come either from typed arguments or from a parsed CommandParameter array, and are read
 * back through getters only.
 */
using System;
using System.Collections;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// A class that holds a GUID.
    /// </summary>
    public class ParamCZGUICloseDialog : JobParameters
    {
        private Guid _Guid = Guid.Empty;
        private string _DialogResult;
        private Hashtable _AdditionalInformations;

        public ParamCZGUICloseDialog(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string guid, string result) : base(tag, responseDelegate)
        {
            // The Guid constructor throws on a null or badly formatted string, so a bad id fails
            // before the object exists.
            _Guid = new Guid(guid);
            _DialogResult = result;
            _AdditionalInformations = null;
        }

        public ParamCZGUICloseDialog(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string guid, string result , Property[] furtherInformation) : base(tag, responseDelegate)
        {
            _Guid = new Guid(guid);
            _DialogResult = result;
            _AdditionalInformations = Property.CreateHashtable(furtherInformation);
        }

        public ParamCZGUICloseDialog(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            _Guid = new Guid(parameters[0].StringValue);
            _DialogResult = parameters[1].StringValue;

            // The first two parameters are always the GUID and the result; with exactly two,
            // _AdditionalInformations keeps its default null. With five, for example, the three at
            // indexes 2 to 4 are copied out and turned into properties before being put into the
            // table.
            if (parameters.Length > 2)
            {
                // more parameter: transform these command parameters to properties
                var extraParameters = new CommandParameter[parameters.Length - 2];
                Array.Copy(parameters, 2, extraParameters, 0, extraParameters.Length);
                var extraProperties = ParameterUtility.GetProperties(extraParameters);

                _AdditionalInformations = Zenlelio.WELVIREL.CMMOS.DMEInterface.Property.CreateHashtable(extraProperties);
            }
        }

        public Guid Guid
        {
            get { return _Guid; }
        }
        public string DialogResult
        {
            get { return _DialogResult; }
        }

        public Hashtable AdditionalInformations
        {
            // Null when no further information was given.
            get { return _AdditionalInformations; }
        }
    }
}
