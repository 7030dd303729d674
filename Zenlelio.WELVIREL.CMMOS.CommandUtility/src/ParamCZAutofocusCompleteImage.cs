/*
 * Holds the parameters of a complete-image autofocus job: a numeric range and an optional start
 * position that stays null when none is given.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZAutofocusCompleteImage : JobParameters
    {
        private double _Range;

        private Zenlelio.WELVIREL.Math.Position _StartPos;

        /// <summary>
        /// startPos defaults to null, so callers that omit it get a job with no start position.
        /// </summary>
        public ParamCZAutofocusCompleteImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double range, Zenlelio.WELVIREL.Math.Position startPos = null) : base(tag, responseDelegate)
        {
            _Range = range;

            _StartPos = startPos;
        }

        public ParamCZAutofocusCompleteImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertAlternativeParameterCount(parameters, 1, 4);

            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);

            _Range = parameters[0].NumberValue;

            // With more than one entry, indices 1 to 3 are read as the X, Y and Z of the start
            // position. With only the range present, StartPos is null, and readers must check for
            // that.
            if (parameters.Length > 1) _StartPos = new Zenlelio.WELVIREL.Math.Position(parameters[1].NumberValue, parameters[2].NumberValue, parameters[3].NumberValue);
            else _StartPos = null;
        }

        public double Range
        {
            get { return _Range; }
        }

        public Zenlelio.WELVIREL.Math.Position StartPos
        {
            get{ return _StartPos; }
        }
    }
}
