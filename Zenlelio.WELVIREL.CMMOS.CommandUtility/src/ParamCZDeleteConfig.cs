/*
 * Holds the name of a configuration to delete and whether its folders are deleted too; it can only
 * be built from a command parameter list.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZDeleteConfig : JobParameters
    {
        private string _Name;
        /// <summary>
        /// Defaults to true, so a one-entry list deletes the folders as well.
        /// </summary>
        private bool _DeleteFolders = true;

        public ParamCZDeleteConfig(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParameterCountRange(parameters, 1, 2);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.String);
            this._Name = parameters[0].StringValue;
            // The second entry is parsed with bool.Parse, which accepts True or False in any
            // letter case and throws FormatException for any other text.
            if(parameters.Length == 2) this._DeleteFolders=bool.Parse(parameters[1].StringValue);
        }

        public string Name
        {
            get { return this._Name; }
        }
        public bool DeleteFolders
        {
            get { return this._DeleteFolders; }
        }

    }
}
