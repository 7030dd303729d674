using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer SweepFix
    /// </summary>
    public class ParamsCZSweepFix : JobParameters
    {
        private Zenlelio.WELVIREL.Math.Vector start;
        private int lines;
        private SweepAppendMode mode;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SweepFix
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="xStart">startX</param>
        /// <param name="yStart">startY</param>
        /// <param name="zStart">startZ</param>
        /// <param name="lines">lines</param>
        /// <param name="mode">Mode für diese Aktion</param>
        public ParamsCZSweepFix(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double xStart, double
            yStart, double zStart, int lines, SweepAppendMode mode)
            : base(tag, responseDelegate)
        {
            this.start = new Zenlelio.WELVIREL.Math.Vector(xStart, yStart, zStart);
            this.lines = lines;
            this.mode = mode;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SweeFix
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="xStart">startX</param>
        /// <param name="yStart">startY</param>
        /// <param name="zStart">startZ</param>
        /// <param name="lines">lines</param>
        /// <param name="mode">Mode für diese Aktion</param>
        public ParamsCZSweepFix(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double xStart,
            double yStart, double zStart, int lines, int mode)
            : base(tag, responseDelegate)
        {
            this.start = new Zenlelio.WELVIREL.Math.Vector(xStart, yStart, zStart);
            this.lines = lines;
            this.mode = (SweepAppendMode)mode;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SweepFix
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">die Parameter ab Position 2</param>
        public ParamsCZSweepFix(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Three start coordinates are required, with an optional line count and then an
            // optional mode string, in that order.
            ParameterUtility.AssertParameterCountRange(parameters, 3, 5);

            if (parameters.Length == 5)
            {
                ParameterUtility.AssertMixedParameterTypes(parameters,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.String);
            }
            else if (parameters.Length == 4)
            {
                ParameterUtility.AssertMixedParameterTypes(parameters,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical, CommandParameterType.Numerical);
            }
            else
            {
                ParameterUtility.AssertMixedParameterTypes(parameters,
                    CommandParameterType.Numerical, CommandParameterType.Numerical,
                    CommandParameterType.Numerical);
            }

            this.start = new Zenlelio.WELVIREL.Math.Vector(parameters[0].NumberValue, parameters[1].NumberValue,
                parameters[2].NumberValue);

            // The line count defaults to 1 when it is left out; a value given is truncated to int
            // and not range-checked.
            this.lines = 1;
            if (parameters.Length > 3)
            {
                this.lines = (int)parameters[3].NumberValue;
            }

            // The mode defaults to Normal; only exactly "Overwrite" or "Append" changes it, and
            // any other string is ignored.
            this.mode = SweepAppendMode.Normal;
            if (parameters.Length > 4)
            {
                if (parameters[4].StringValue == "Overwrite")
                {
                    this.mode = SweepAppendMode.Overwrite;
                }
                else if (parameters[4].StringValue == "Append")
                {
                    this.mode = SweepAppendMode.Append;
                }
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
        /// Gets lines
        /// </summary>
        public int Lines
        {
            get { return this.lines; }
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
