/*
 * Holds the set name, object name and list of active segment numbers for an illumination job. The
 * parameter-list constructor takes the names from indexes 0 and 1. It builds the segment array
 * from a third parameter named Segments, which may carry one number or a vector.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZIlluminationSetActiveSegments : JobParameters
    {
        private int[] _ActiveSegments;
        private string _IlluminationSetName = string.Empty;
        private string _IlluminationObjectName = string.Empty;

        public ParamCZIlluminationSetActiveSegments(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName, string illuminationObjectName, int[] activeSegments) : base(tag, responseDelegate)
        {
            _IlluminationSetName = illuminationSetName;
            _IlluminationObjectName = illuminationObjectName;
            _ActiveSegments = activeSegments;
        }

        public ParamCZIlluminationSetActiveSegments(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            _IlluminationSetName = parameters[0].StringValue;
            _IlluminationObjectName = parameters[1].StringValue;
            // A Segments parameter without vector values gives a one-element array; a value of 3.0
            // becomes {3}.
            if (parameters[2].MethodName.Equals("Segments") && parameters[2].VectorValues == null)
            {
                _ActiveSegments = new int[1];
                _ActiveSegments[0] = (int) parameters[2].NumberValue;
            }
            else 
            if(parameters[2].VectorValues!=null && parameters[2].VectorValueCount>0 && parameters[2].MethodName.Equals("Segments"))
            {
                // Vector case: each value is truncated to an int, so 1.0, 2.0 and 4.9 become {1,
                // 2, 4}. If the third parameter is not named Segments or its vector is empty,
                // neither branch runs and _ActiveSegments stays null.
                _ActiveSegments = new int[parameters[2].VectorValueCount];
                for (int i = 0; i < parameters[2].VectorValueCount; i++)
                {
                    _ActiveSegments[i] = (int) parameters[2].VectorValues[i];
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

        public int[] ActiveSegments

        {
            get { return _ActiveSegments; }
        }
    }
}
