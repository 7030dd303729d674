/*
 * Holds the parameters for three part-alignment jobs: tilting and centring with two coordinate
 * triples and a limit, tilting with three values dx, dy, dz and a limit, and choosing the smallest
 * rotation to align a tool. Each class keeps its values in private fields behind read-only
 * properties. Each offers a typed constructor plus one that reads a CommandParameter array after
 * ParameterUtility has checked its count and, for the first two classes, its types. Values are
 * stored as received, with no range checks or normalisation.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Two coordinate triples (px1, py1, pz1) and (px2, py2, pz2) followed by a limit, seven
    /// numbers in all.
    /// </summary>
    public class ParamsTiltCenterPart : JobParameters
    {
        double px1;
        double py1;
        double pz1;
        double px2;
        double py2;
        double pz2;
        double limit;

        public ParamsTiltCenterPart(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double px1, double py1, double pz1, double px2, double py2, double pz2, double limit)
            : base(tag, responseDelegate)
        {
            this.px1 = px1;
            this.py1 = py1;
            this.pz1 = pz1;
            this.px2 = px2;
            this.py2 = py2;
            this.pz2 = pz2;
            this.limit = limit;
        }

        /// <summary>
        /// Requires exactly seven Numerical parameters in the order first triple, second triple,
        /// limit; for example (0, 0, 0, 0, 0, 100, 0.5) sets pz2 = 100 and limit = 0.5.
        /// </summary>
        public ParamsTiltCenterPart(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 7);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            this.px1 = parameters[0].NumberValue;
            this.py1 = parameters[1].NumberValue;
            this.pz1 = parameters[2].NumberValue;
            this.px2 = parameters[3].NumberValue;
            this.py2 = parameters[4].NumberValue;
            this.pz2 = parameters[5].NumberValue;
            this.limit = parameters[6].NumberValue;
        }

        public double PX1
        {
            get
            {
                return px1;
            }
        }

        public double PY1
        {
            get
            {
                return py1;
            }
        }

        public double PZ1
        {
            get
            {
                return pz1;
            }
        }

        public double PX2
        {
            get
            {
                return px2;
            }
        }

        public double PY2
        {
            get
            {
                return py2;
            }
        }

        public double PZ2
        {
            get
            {
                return pz2;
            }
        }

        public double Limit
        {
            get
            {
                return limit;
            }
        }
    }

    /// <summary>
    /// Same pattern as ParamsTiltCenterPart, but with a single triple dx, dy, dz and a limit, four
    /// numbers in all.
    /// </summary>
    public class ParamsTiltPart : JobParameters
    {
        double dx;
        double dy;
        double dz;
        double limit;

        public ParamsTiltPart(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double dx, double dy, double dz, double limit)
            : base(tag, responseDelegate)
        {
            this.dx = dx;
            this.dy = dy;
            this.dz = dz;
            this.limit = limit;
        }

        /// <summary>
        /// Requires exactly four Numerical parameters, read in the order dx, dy, dz, limit.
        /// </summary>
        public ParamsTiltPart(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 4);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            this.dx = parameters[0].NumberValue;
            this.dy = parameters[1].NumberValue;
            this.dz = parameters[2].NumberValue;
            this.limit = parameters[3].NumberValue;
        }

        public double DX
        {
            get
            {
                return dx;
            }
        }

        public double DY
        {
            get
            {
                return dy;
            }
        }

        public double DZ
        {
            get
            {
                return dz;
            }
        }

        public double Limit
        {
            get
            {
                return limit;
            }
        }
    }

    /// <summary>
    /// Carries one flag saying whether needing to rotate more than 180 degrees counts as an error.
    /// </summary>
    public class ParamsUseSmallestAngleToAlignTool : JobParameters
    {
        bool errorIfMoreThan180ToRotate;

        /// <param name="errorIfMoreThan180">Whether a rotation of more than 180 degrees is an error.</param>
        public ParamsUseSmallestAngleToAlignTool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool errorIfMoreThan180)
            : base(tag, responseDelegate)
        {
            this.errorIfMoreThan180ToRotate = errorIfMoreThan180;
        }

        /// <summary>
        /// Only the parameter count is checked here, not the parameter type.
        /// </summary>
        public ParamsUseSmallestAngleToAlignTool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);

            // The flag comes from the parameter's number: 0 gives false, and any other value, such
            // as 1 or -1, gives true.
            this.errorIfMoreThan180ToRotate = parameters[0].NumberValue != 0;
        }

        public bool ErrorIfMoreThan180ToRotate
        {
            get
            {
                return errorIfMoreThan180ToRotate;
            }
        }
    }
}
