/*
 * Turns a requested controller-data selector into a ControllerParams value for a job. An empty
 * request from either constructor resolves to All.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGetControllerData : JobParameters
    {
        private readonly ControllerParams _controllerParam;
        
        /// <summary>
        /// All is the first member, so a ControllerParams field that is never assigned reads as
        /// All.
        /// </summary>
        public enum ControllerParams
        {
            All,
            MeasurementArea,
            ControllerVersion,
            JoystickVersion
        }

       public ParamCZGetControllerData(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string parameter)
           : base(tag, responseDelegate)
        {
           // A null or empty string is replaced with "All" before validation, so it passes the
           // assertion and parses to All.
           if (String.IsNullOrEmpty(parameter))
           {
               parameter = ControllerParams.All.ToString();
           }

            // Enum.TryParse is called with ignoreCase set to true, so "measurementarea" yields
            // MeasurementArea.
            ParameterUtility.AssertEnumSymbolCorrectness(parameter, typeof(ControllerParams));

           ControllerParams param;
           // TryParse only runs after the assertion has passed. If it still fails, _controllerParam keeps
           // its default of All, the first enum member.
           if (Enum.TryParse(parameter, true, out param))
           {
               _controllerParam = param;
           }
        }

        public ParamCZGetControllerData(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
           : base(tag, responseDelegate)
        {
            // An empty array returns before the count assertion, so zero or one parameter is
            // accepted. An empty string inside a one-element array is not defaulted here; it goes
            // straight to the assertion.
            if (parameters.Length == 0)
            {
                _controllerParam = ControllerParams.All;
                return;
            }

            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue, typeof(ControllerParams));

            ControllerParams param;
            if (Enum.TryParse(parameters[0].StringValue, true, out param))
            {
                _controllerParam = param;
            }
        }

        public ControllerParams ControllerParam { get { return _controllerParam; } }
    }
}
