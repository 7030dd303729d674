/*
 * Carries a port name and a component name for a job, along with the tag and response delegate
 * passed to JobParameters. The two values are set once, either directly as strings or from a
 * parsed command parameter list, and can only be read afterwards.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZSetComponentToPort: JobParameters
    {
        public ParamsCZSetComponentToPort(JobTag tag,
                                          ReceiveJobResponseDelegate responseDelegate,
                                          string portName, string componentName)
            : base(tag, responseDelegate)
        {
            this.portName = portName;
            this.componentName = componentName;
        }
        public ParamsCZSetComponentToPort(JobTag tag,
                                            ReceiveJobResponseDelegate responseDelegate,
                                            CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // The count and String type assertions run before any indexing, so parameters[0]
            // always supplies the port and parameters[1] the component; swapping their order in
            // the command swaps the fields.
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            portName = parameters[0].StringValue;
            componentName = parameters[1].StringValue;
        }

        private string portName;
        private string componentName;
        public string PortName
        {
            get { return portName; }
        }

        public string ComponentName
        {
            get { return componentName; }
        }

    }
}
