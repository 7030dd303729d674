/*
 * Holds the EndSweepMode for a job that ends the current sweep. The mode comes from the enum
 * itself, from an int, or from an optional text parameter.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Param class to encapsulate a service job to end a current sweep
    /// </summary>
    public class ParamsCZEndSweep : JobParameters
    {


        private EndSweepMode mode;

        public ParamsCZEndSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, EndSweepMode mode) : base(tag, responseDelegate)
        {

            this.mode = mode;
        }

        public ParamsCZEndSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, int mode) :base(tag, responseDelegate)
        {
            // The int is cast without a range check, so a value with no named member is stored as
            // is.
            this.mode = (EndSweepMode)mode;
        }

        public ParamsCZEndSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag,responseDelegate)
        {
            // Zero or one entry is accepted; no entry means DestroyAll.
            ParameterUtility.AssertParameterCountRange(parameters, 0, 1);
            if (parameters.Length != 0)
            {
                ParameterUtility.AssertMixedParameterTypes(parameters, CommandParameterType.String);

                // Matching is case-sensitive: DestroyLast and DestroyAllAndFreeMemory select their
                // own modes. Any other text, such as destroylast, falls back to DestroyAll.
                switch (parameters[0].StringValue)
                {
                    case "DestroyLast":
                        {
                            mode = EndSweepMode.DestroyLast;
                            break;
                        }
                    case "DestroyAllAndFreeMemory":
                        {
                            mode = EndSweepMode.DestroyAllAndFreeMemory;
                            break;
                        }
                    default:
                        {
                            mode = EndSweepMode.DestroyAll;
                            break;
                        }
                }
            }
            else
            {
                mode = EndSweepMode.DestroyAll;
            }
        }

        /// <summary>
        /// Mode informs endsweep what kind of sweep to end
        /// </summary>
        public EndSweepMode Mode { get { return mode; } }

    }
}
