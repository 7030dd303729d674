/*
 * Holds the target directory path and the list of configuration names for a configuration export
 * job, built from a two-entry command parameter list or from typed arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZExportConfig : JobParameters
    {
        /// <summary>
        /// path of target directory
        /// </summary>
        private String _path = string.Empty;

        /// <summary>
        /// Configurations to export
        /// </summary>
        private List<String> _config = new List<string>();

        public ParamCZExportConfig(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters,2);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);
            // The path is turned into ASCII bytes and then decoded as UTF-7 with optional
            // characters allowed, so UTF-7 escape sequences in the text become Unicode; for
            // example, +AOQ- decodes to ä. Characters outside ASCII are replaced by question marks
            // in the first step.
            UTF7Encoding utf7 = new UTF7Encoding(true);
            byte[] encodedBytes = UTF8Encoding.ASCII.GetBytes(parameters[0].StringValue);
            this._path = utf7.GetString(encodedBytes);

            // A plain string as the second entry yields a one-name list; otherwise each nested
            // parameter's StringValue is added in order.
            if (parameters[1].Parameters == null && parameters[1].StringValue != null)
            {
                this._config.Add(parameters[1].StringValue);
                return;
            }

            foreach (var x in parameters[1].Parameters)
            {
                this._config.Add(x.StringValue);
            }

        }

        public ParamCZExportConfig(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string path, List<String> cmms) :base(tag, responseDelegate)
        {
            UTF7Encoding utf7 = new UTF7Encoding(true);
            byte[] encodedBytes = UTF8Encoding.ASCII.GetBytes(path);
            this._path = utf7.GetString(encodedBytes);
            // Config returns this same list instance, so changes made by callers are visible to
            // every reader of the object.
            this._config.AddRange(cmms);
        }
        /// <summary>
        /// path of target directory
        /// </summary>
        public String Path { get { return this._path; } }
        /// <summary>
        /// Configurations to export
        /// </summary>
        public List<String> Config { get { return this._config; } }
    }
}
