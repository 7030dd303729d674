/*
 * Holds one flag telling a config migration job whether to force the migration. The flag is either
 * given directly or parsed from a single parameter named Force.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZMigrateConfig : JobParameters
    {
        public ParamCZMigrateConfig(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool forceMigration) : base(tag, responseDelegate)
        {
            this.forceMigration = forceMigration;
        }

        public ParamCZMigrateConfig(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) :
            base(tag, responseDelegate)
        {
            // Valid signatures:
            // 1. Force (True|False)

            ParameterUtility.AssertExactParameterCount(parameters, 1);
            // The one parameter must be a method-style name with a value.
            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            CommandParameter[] requested, others;
            // The name "Force" is matched without regard to case. Any other name ends up in
            // others.
            ParameterUtility.ExtractNamedParameters(parameters, new[] { "Force" }, true, true, out requested, out others, ignoreCase: true);

            // With exactly one parameter, a non-empty others means its name was not Force.
            if (others.Length != 0)
            {
                throw new BadCommandParametersException("Unexpected parameter(s) encountered.");
            }

            var forceParam = requested[0];

            // When no Force slot is filled, forceMigration keeps its default false.
            if (forceParam != null)
            {
                ParameterUtility.AssertParameterMethodType(forceParam, CommandParameterType.MethodString);

                // Only the text True, in any case, sets the flag: True, true and TRUE give true,
                // while Yes or 1 give false.
                forceMigration = string.Equals(forceParam.StringValue, "True", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool ForceMigration { get { return forceMigration; } }

        private bool forceMigration;
    }
}
