using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer Sweep
    /// </summary>
    public class ParamsCZSweep : JobParameters
    {
        private Zenlelio.WELVIREL.Math.Vector start;
        private Zenlelio.WELVIREL.Math.Vector end;
        private double dist;
        private SweepAppendMode mode;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer Sweep
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="xStart">startX</param>
        /// <param name="yStart">startY</param>
        /// <param name="zStart">startZ</param>
        /// <param name="xEnd">endX</param>
        /// <param name="yEnd">endY</param>
        /// <param name="zEnd">endZ</param>
        /// <param name="dist">dist</param>
        /// <param name="mode">Mode des Sweeps</param>
        public ParamsCZSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double xStart, double yStart, double zStart,
            double xEnd, double yEnd, double zEnd, double dist, SweepAppendMode mode)
            : base(tag, responseDelegate)
        {
            this.start = new Zenlelio.WELVIREL.Math.Vector(xStart, yStart, zStart);
            this.end = new Zenlelio.WELVIREL.Math.Vector(xEnd, yEnd, zEnd);
            this.dist = dist;
            this.mode = mode;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer Sweep
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="xStart">startX</param>
        /// <param name="yStart">startY</param>
        /// <param name="zStart">startZ</param>
        /// <param name="xEnd">endX</param>
        /// <param name="yEnd">endY</param>
        /// <param name="zEnd">endZ</param>
        /// <param name="dist">dist</param>
        /// <param name="mode">Mode des Sweeps</param>
        public ParamsCZSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double xStart, double yStart, double zStart,
            double xEnd, double yEnd, double zEnd, double dist, int mode)
            : base(tag, responseDelegate)
        {
            this.start = new Zenlelio.WELVIREL.Math.Vector(xStart, yStart, zStart);
            this.end = new Zenlelio.WELVIREL.Math.Vector(xEnd, yEnd, zEnd);
            this.dist = dist;
            // The int is cast directly, so a number outside the enum still produces a
            // SweepAppendMode.
            this.mode = (SweepAppendMode)mode;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer Sweep
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="sweepParams">die Parametern fuer Sweep-Action</param>
        public ParamsCZSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, ActionParamsSweep sweepParams)
            : base(tag, responseDelegate)
        {
            // The values are copied from sweepParams; start and end are shared references, not
            // copies.
            this.start = sweepParams.Start;
            this.end = sweepParams.End;
            this.dist = sweepParams.Dist;
            this.mode = sweepParams.Mode;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer Sweep
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">die Parameter ab Position 2</param>
        public ParamsCZSweep(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Seven numbers are required, plus an optional eighth String for the append mode.
            ParameterUtility.AssertParameterCountRange(parameters, 7, 8);

            if (parameters.Length > 7)
            {
                ParameterUtility.AssertMixedParameterTypes(parameters,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.String);
            }
            else
            {
                ParameterUtility.AssertMixedParameterTypes(parameters,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical);
            }

            this.start = new Zenlelio.WELVIREL.Math.Vector(parameters[0].NumberValue, parameters[1].NumberValue,
                parameters[2].NumberValue);
            this.end = new Zenlelio.WELVIREL.Math.Vector(parameters[3].NumberValue, parameters[4].NumberValue, parameters[5].NumberValue);
            // Index 6 is the distance, after the start and end coordinates.
            this.dist = parameters[6].NumberValue;

            // A distance of zero or less is rejected; NaN does not fail this comparison and passes
            // through.
            if (dist <= 0)
            {
                throw new Zenlelio.WELVIREL.CMMOS.ErrorHandling.BadCommandParametersException("Distance must be greater than 0");
            }

            if (parameters.Length > 7)
            {
                // The match is exact and case-sensitive; any other text, "overwrite" for example,
                // falls back to Normal.
                if (parameters[7].StringValue == "Overwrite")
                {
                    this.mode = SweepAppendMode.Overwrite;
                }
                else if (parameters[7].StringValue == "Append")
                {
                    this.mode = SweepAppendMode.Append;
                }
                else
                {
                    this.mode = SweepAppendMode.Normal;
                }
            }
            else
            {
                this.mode = SweepAppendMode.Normal;
            }
        }

        /// <summary>
        /// Gets start
        /// </summary>
        public Zenlelio.WELVIREL.Math.Vector Start
        {
            get { return this.start; }
        }

        /// <summary>
        /// Gets end
        /// </summary>
        public Zenlelio.WELVIREL.Math.Vector End
        {
            get { return this.end; }
        }

        /// <summary>
        /// Gets dist
        /// </summary>
        public double Dist
        {
            get { return this.dist; }
        }

        /// <summary>
        /// Gets mode
        /// </summary>
        public SweepAppendMode Mode
        {
            get { return this.mode; }
        }
    }
}
