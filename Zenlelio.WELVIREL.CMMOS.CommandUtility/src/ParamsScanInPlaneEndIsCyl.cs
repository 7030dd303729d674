/*
 * Holds the 24 values of a scan job: the triples sX..sZ, sI..sK, nI..nK and dX..dZ, a value stepW,
 * the triples cX..cZ and cI..cK, a value d, an integer n, and a final triple eI..eK. The typed
 * constructor stores them as given. The parameter constructor checks for exactly 24 Numerical
 * parameters and copies them by position. The layout matches the cone variant without its angle
 * value, so every index from n onward sits one lower than there.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsScanInPlaneEndIsCyl: JobParameters
    {
        #region Member Variables

        private double sX;
        private double sY;
        private double sZ;

        private double sI;
        private double sJ;
        private double sK;

        /// <summary>
        /// nI..nK is a triple of doubles, not related to the integer n.
        /// </summary>
        private double nI;
        private double nJ;
        private double nK;

        private double dX;
        private double dY;
        private double dZ;

        private double stepW;

        private double cX;
        private double cY;
        private double cZ;

        private double cI;
        private double cJ;
        private double cK;

        /// <summary>
        /// d is a single value from index 19, separate from the dX..dZ triple at indices 9 to 11.
        /// </summary>
        private double d;

        /// <summary>
        /// n comes from index 20 and is the only integer field.
        /// </summary>
        private int n;

        private double eI;
        private double eJ;
        private double eK;

        #endregion

        #region c'tor

        /// <summary>
        /// Stores every argument as given, with no count or type check; the argument order is the
        /// same as the parameter index order used by the other constructor.
        /// </summary>
        public ParamsScanInPlaneEndIsCyl(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            double sX, double sY, double sZ, double sI, double sJ, double sK, double nI, double nJ, double nK,
            double dX, double dY, double dZ, double stepW, double cX, double cY, double cZ,
            double cI, double cJ, double cK, double d, int n, double eI, double eJ, double eK)
            : base(tag, responseDelegate)
        {
            this.sX = sX;
            this.sY = sY;
            this.sZ = sZ;
            this.sI = sI;
            this.sJ = sJ;
            this.sK = sK;
            this.nI = nI;
            this.nJ = nJ;
            this.nK = nK;
            this.dX = dX;
            this.dY = dY;
            this.dZ = dZ;
            this.stepW = stepW;
            this.cX = cX;
            this.cY = cY;
            this.cZ = cZ;
            this.cI = cI;
            this.cJ = cJ;
            this.cK = cK;
            this.d = d;
            this.n = n;
            this.eI = eI;
            this.eJ = eJ;
            this.eK = eK;
        }

        public ParamsScanInPlaneEndIsCyl(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // 24 is the sum of the layout below: s triples (6), nI..nK (3), d triple (3), stepW
            // (1), c triples (6), d (1), n (1) and e (3). Changing the layout means changing this
            // count and the indices after the change.
            ParameterUtility.AssertExactParameterCount(parameters, 24);
            // Every entry must be Numerical, so each NumberValue read below, including the one
            // cast into n, is taken from a numeric parameter.
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            this.sX = parameters[0].NumberValue;
            this.sY = parameters[1].NumberValue;
            this.sZ = parameters[2].NumberValue;
            this.sI = parameters[3].NumberValue;
            this.sJ = parameters[4].NumberValue;
            this.sK = parameters[5].NumberValue;
            this.nI = parameters[6].NumberValue;
            this.nJ = parameters[7].NumberValue;
            this.nK = parameters[8].NumberValue;
            this.dX = parameters[9].NumberValue;
            this.dY = parameters[10].NumberValue;
            this.dZ = parameters[11].NumberValue;
            this.stepW = parameters[12].NumberValue;
            this.cX = parameters[13].NumberValue;
            this.cY = parameters[14].NumberValue;
            this.cZ = parameters[15].NumberValue;
            this.cI = parameters[16].NumberValue;
            this.cJ = parameters[17].NumberValue;
            this.cK = parameters[18].NumberValue;
            this.d = parameters[19].NumberValue;
            // The cast truncates toward zero, so 2.6 gives n = 2 and -0.5 gives 0; fractional
            // values are not rejected.
            this.n = (int)parameters[20].NumberValue;
            this.eI = parameters[21].NumberValue;
            this.eJ = parameters[22].NumberValue;
            this.eK = parameters[23].NumberValue;
        }

        #endregion

        #region Accessors

        public double SX { get { return this.sX; } }
        public double SY { get { return this.sY; } }
        public double SZ { get { return this.sZ; } }
        public double SI { get { return this.sI; } }
        public double SJ { get { return this.sJ; } }
        public double SK { get { return this.sK; } }

        public double NI { get { return this.nI; } }
        public double NJ { get { return this.nJ; } }
        public double NK { get { return this.nK; } }

        public double DX { get { return this.dX; } }
        public double DY { get { return this.dY; } }
        public double DZ { get { return this.dZ; } }

        public double StepW { get { return this.stepW; } }

        public double CX { get { return this.cX; } }
        public double CY { get { return this.cY; } }
        public double CZ { get { return this.cZ; } }
        public double CI { get { return cI; } }
        public double CJ { get { return this.cJ; } }
        public double CK { get { return this.cK; } }

        public double D { get { return this.d; } }
        public int N { get { return this.n; } }
        public double EI { get { return this.eI; } }
        public double EJ { get { return this.eJ; } }
        public double EK { get { return this.eK; } }

        #endregion
    }
}
