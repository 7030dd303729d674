/*
 * Describes either a query or a setting of a usage role: doGet is true when no role was supplied
 * and false when one was. Callers should read DoGet first and use UsageRole only for a set,
 * because in the get case the field keeps its initializer value.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZUsageRole : JobParameters
    {
        public ParamsCZUsageRole(JobTag tag,
                                 ReceiveJobResponseDelegate responseDelegate)
            : base(tag, responseDelegate)
        {
            this.doGet = true;
        }
        public ParamsCZUsageRole(JobTag tag,
                                 ReceiveJobResponseDelegate responseDelegate,
                                 UsageRoles usageRole)
            : base(tag, responseDelegate)
        {
            this.doGet = false;
            this.usageRole = usageRole;
        }
        public ParamsCZUsageRole(JobTag tag,
                                 ReceiveJobResponseDelegate responseDelegate,
                                 CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // The count is asserted against 0 or 1 before Length picks the branch: an empty list
            // becomes a get, and a single symbol becomes a set.
            ParameterUtility.AssertAlternativeParameterCount(parameters, new int[] {0,1});
            if (parameters.Length == 1)
            {
                ParameterUtility.AssertParameterType(parameters, CommandParameterType.Symbol);
                string usageRoleString = parameters[0].StringValue;
                // The symbol is checked against the enum names, ignoring case, and the role is
                // taken from that check's result.
                usageRole = (UsageRoles)ParameterUtility.AssertEnumSymbolCorrectness(usageRoleString, typeof(UsageRoles));
                this.doGet = false;
            }
            else
            {
                this.doGet = true;
            }
        }

        private bool doGet;
        /// <summary>
        /// Field initializers run before any constructor body, so both get paths leave ProbingTools
        /// here, while the set paths overwrite it.
        /// </summary>
        private UsageRoles usageRole = UsageRoles.ProbingTools;    // default for direct get

        public bool DoGet
        {
            get { return doGet; }
        }

        public UsageRoles UsageRole
        {
            get { return usageRole; }
        }
    }
}
