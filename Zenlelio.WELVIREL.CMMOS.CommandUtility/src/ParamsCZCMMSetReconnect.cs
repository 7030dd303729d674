/*
 * Holds a CMM name and a reconnect flag for a job that sets reconnect behaviour; the flag is kept
 * as text and converted only when read.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZCMMSetReconnect : JobParameters
    {
        private string cmmName;
        private string reconnect;

        public ParamsCZCMMSetReconnect(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            string cmmName,
            string reconnect)
            : base(tag, responseDelegate)
        {
            this.cmmName = cmmName;
            this.reconnect = reconnect;
        }

        public ParamsCZCMMSetReconnect(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            cmmName = parameters[0].StringValue;
            reconnect = parameters[1].StringValue;
        }

        public string CMMName
        {
            get { return cmmName; }
        }

        /// <summary>
        /// Convert.ToBoolean runs on each read. Null gives false, True or False in any letter case
        /// parse, and other text throws FormatException here rather than in the constructor.
        /// </summary>
        public bool Reconnect
        {
            get { return Convert.ToBoolean(reconnect); }
        }
    }
}
