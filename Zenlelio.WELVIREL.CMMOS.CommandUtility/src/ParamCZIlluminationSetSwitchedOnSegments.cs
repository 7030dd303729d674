/*
 * Holds the set name, object name and the segment numbers to switch on for an illumination job,
 * either as given or decoded from command parameters. Indexes 0 and 1 give the names. The third
 * parameter must be named Segments and supplies one number or a vector of them.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZIlluminationSetSwitchedOnSegments : JobParameters
    {
        private int[] _SwitchedOnSegments;
        private string _IlluminationSetName = string.Empty;
        private string _IlluminationObjectName = string.Empty;


        public ParamCZIlluminationSetSwitchedOnSegments(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName, string illuminationObjectName, int[] switchedOnSegments) : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
            _IlluminationObjectName = illuminationObjectName;
            _SwitchedOnSegments = switchedOnSegments;
        }

        public ParamCZIlluminationSetSwitchedOnSegments(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            _IlluminationSetName = parameters[0].StringValue;
            _IlluminationObjectName = parameters[1].StringValue;
            // Single-value form: there is no vector, so the one number is truncated to an int; for
            // example 5.0 gives {5}.
            if (parameters[2].MethodName.Equals("Segments") && parameters[2].VectorValues == null)
            {
                _SwitchedOnSegments = new int[1];
                _SwitchedOnSegments[0] = (int)parameters[2].NumberValue;
            }
            else if (parameters[2].VectorValues != null && parameters[2].VectorValueCount > 0 && parameters[2].MethodName.Equals("Segments"))
            {
                // Vector form: one int per vector value, each truncated; for example 0.0, 3.0, 6.0
                // gives {0, 3, 6}.
                _SwitchedOnSegments = new int[parameters[2].VectorValueCount];
                for (int i = 0; i < parameters[2].VectorValueCount; i++)
                {
                    _SwitchedOnSegments[i] = (int)parameters[2].VectorValues[i];
                }
            }
        }

        public string IlluminationSetName
        {
            get { return _IlluminationSetName; }
        }

        public string IlluminationObjectName
        {
            get { return _IlluminationObjectName; }
        }

        public int[] SwitchedOnSegments

        {
            // Null when the third parameter was not named Segments or held an empty vector.
            get { return _SwitchedOnSegments; }
        }
    }
}
