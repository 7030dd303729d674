/*
 * Holds the numeric settings of two automatic illumination jobs, one built from 13 numbers and one
 * from 12. Each class either takes the values as typed arguments or checks a parameter array for
 * the exact count and for the Numerical type. It then copies each position, in a fixed order, into
 * a private field with a read-only property.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Carries the 13 values of the first variant.
    /// </summary>
    public class ParamsCZAutomaticIlluminationCircle : JobParameters
    {
        #region constructor
        /// <summary>
        /// Values are stored as given, with no count or range check.
        /// </summary>
        public ParamsCZAutomaticIlluminationCircle(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double cX, double cY, double cZ, double sX, double sY, double sZ, double i, double j, double k, double delta, double l1, double l2, double stepW)
            : base(tag, responseDelegate)
        {
            this.cX = cX;
            this.cY = cY;
            this.cZ = cZ;
            this.sX = sX;
            this.sY = sY;
            this.sZ = sZ;
            this.i = i;
            this.j = j;
            this.k = k;
            this.delta = delta;
            this.l1 = l1;
            this.l2 = l2;
            this.stepW = stepW;
        }
        public ParamsCZAutomaticIlluminationCircle(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Exactly 13 numbers are required: indices 0 to 2 give cX, cY, cZ; 3 to 5 give sX, sY,
            // sZ; 6 to 8 give i, j, k; 9 gives delta; 10 and 11 give l1 and l2; and 12 gives
            // stepW.
            ParameterUtility.AssertExactParameterCount(parameters, 13);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);
            cX = parameters[0].NumberValue;
            cY = parameters[1].NumberValue;
            cZ = parameters[2].NumberValue;
            sX = parameters[3].NumberValue;
            sY = parameters[4].NumberValue;
            sZ = parameters[5].NumberValue;
            i = parameters[6].NumberValue;
            j = parameters[7].NumberValue;
            k = parameters[8].NumberValue;
            delta = parameters[9].NumberValue;
            l1 = parameters[10].NumberValue;
            l2 = parameters[11].NumberValue;
            stepW = parameters[12].NumberValue;
        }
        #endregion
        #region properties
        /// <summary>
        /// The properties return the stored values unchanged.
        /// </summary>
        public double CX { get { return cX; } }
        public double CY { get { return cY; } }
        public double CZ { get { return cZ; } }
        public double SX { get { return sX; } }
        public double SY { get { return sY; } }
        public double SZ { get { return sZ; } }
        public double I { get { return i; } }
        public double J { get { return j; } }
        public double K { get { return k; } }
        public double Delta { get { return delta; } }
        public double L1 { get { return l1; } }
        public double L2 { get { return l2; } }
        public double StepW { get { return stepW; } }

        /// <summary>
        /// These fields are set only by the constructors and have no setters, so an instance does
        /// not change after construction.
        /// </summary>
        private double cX;
        private double cY;
        private double cZ;
        private double sX;
        private double sY;
        private double sZ;
        private double i;
        private double j;
        private double k;
        private double delta;
        private double l1;
        private double l2;
        private double stepW;
        #endregion
    }

    /// <summary>
    /// Carries the 12 values of the second variant.
    /// </summary>
    public class ParamsCZAutomaticIlluminationLine : JobParameters
    {
        #region constructor
        /// <summary>
        /// Values are stored as given, with no count or range check.
        /// </summary>
        public ParamsCZAutomaticIlluminationLine(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double sX, double sY, double sZ, double eX, double eY, double eZ, double i, double j, double k, double l1, double l2, double stepW)
            : base(tag, responseDelegate)
        {
            this.sX = sX;
            this.sY = sY;
            this.sZ = sZ;
            this.eX = eX;
            this.eY = eY;
            this.eZ = eZ;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l1 = l1;
            this.l2 = l2;
            this.stepW = stepW;
        }

        public ParamsCZAutomaticIlluminationLine(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Exactly 12 numbers are required: indices 0 to 2 give sX, sY, sZ; 3 to 5 give eX, eY,
            // eZ; 6 to 8 give i, j, k; 9 and 10 give l1 and l2; and 11 gives stepW. There is no
            // delta here, so stepW moves from index 12 in the class above to index 11.
            ParameterUtility.AssertExactParameterCount(parameters, 12);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);
            sX = parameters[0].NumberValue;
            sY = parameters[1].NumberValue;
            sZ = parameters[2].NumberValue;
            eX = parameters[3].NumberValue;
            eY = parameters[4].NumberValue;
            eZ = parameters[5].NumberValue;
            i = parameters[6].NumberValue;
            j = parameters[7].NumberValue;
            k = parameters[8].NumberValue;
            l1 = parameters[9].NumberValue;
            l2 = parameters[10].NumberValue;
            stepW = parameters[11].NumberValue;
        }
        #endregion
        #region Properties
        public double SX { get { return sX; } }
        public double SY { get { return sY; } }
        public double SZ { get { return sZ; } }
        public double EX { get { return eX; } }
        public double EY { get { return eY; } }
        public double EZ { get { return eZ; } }
        public double I { get { return i; } }
        public double J { get { return j; } }
        public double K { get { return k; } }
        public double L1 { get { return l1; } }
        public double L2 { get { return l2; } }
        public double StepW { get { return stepW; } }

        /// <summary>
        /// As in the class above, these fields are written only by the constructors.
        /// </summary>
        private double sX;
        private double sY;
        private double sZ;
        private double eX;
        private double eY;
        private double eZ;
        private double i;
        private double j;
        private double k;
        private double l1;
        private double l2;
        private double stepW;
        #endregion
    }
}
