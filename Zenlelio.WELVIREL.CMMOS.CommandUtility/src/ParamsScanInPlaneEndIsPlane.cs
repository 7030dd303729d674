/*
 * Holds the 23 values of a scan job: the triples sX..sZ, sI..sK, nI..nK and dX..dZ, a value stepW,
 * the triples pX..pZ and pI..pK, an integer n, and a final triple eI..eK. The typed constructor
 * stores them as given. The parameter constructor checks for exactly 23 Numerical parameters and
 * copies them by position, truncating n. Nothing outside the constructors writes the fields, so
 * the values stay as built.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsScanInPlaneEndIsPlane: JobParameters
    {
        #region Member Variables

        private double sX;
        private double sY;
        private double sZ;

        private double sI;
        private double sJ;
        private double sK;

        /// <summary>
        /// nI..nK is a triple of doubles, separate from the integer n.
        /// </summary>
        private double nI;
        private double nJ;
        private double nK;

        private double dX;
        private double dY;
        private double dZ;

        private double stepW;

        private double pX;
        private double pY;
        private double pZ;

        private double pI;
        private double pJ;
        private double pK;

        /// <summary>
        /// n is the only integer field and comes from index 19 of the parameter array.
        /// </summary>
        private int n;

        private double eI;
        private double eJ;
        private double eK;

        #endregion

        #region c'tor

        /// <summary>
        /// Stores every argument as given, without the count or type checks of the other
        /// constructor; the argument order follows the parameter index order.
        /// </summary>
        public ParamsScanInPlaneEndIsPlane(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            double sX, double sY, double sZ, double sI, double sJ, double sK, double nI, double nJ, double nK,
            double dX, double dY, double dZ, double stepW, double pX, double pY, double pZ,
            double pI, double pJ, double pK, int n, double eI, double eJ, double eK)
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
            this.pX = pX;
            this.pY = pY;
            this.pZ = pZ;
            this.pI = pI;
            this.pJ = pJ;
            this.pK = pK;
            this.n = n;
            this.eI = eI;
            this.eJ = eJ;
            this.eK = eK;
        }

        public ParamsScanInPlaneEndIsPlane(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // 23 is the sum of the layout below: s triples (6), nI..nK (3), d triple (3), stepW
            // (1), p triples (6), n (1) and e (3). A change to the layout needs this count and
            // every later index changed with it.
            ParameterUtility.AssertExactParameterCount(parameters, 23);
            // All entries must be Numerical, so NumberValue can be read at every index below,
            // including the one cast into n.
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
            this.pX = parameters[13].NumberValue;
            this.pY = parameters[14].NumberValue;
            this.pZ = parameters[15].NumberValue;
            this.pI = parameters[16].NumberValue;
            this.pJ = parameters[17].NumberValue;
            this.pK = parameters[18].NumberValue;
            // The cast truncates toward zero, so 5.8 gives n = 5; a fractional value is accepted.
            this.n = (int)parameters[19].NumberValue;
            this.eI = parameters[20].NumberValue;
            this.eJ = parameters[21].NumberValue;
            this.eK = parameters[22].NumberValue;
        }

        #endregion

        #region Accessors

        public double SX{get {return this.sX;}}
        public double SY{get {return this.sY;}}
        public double SZ{get {return this.sZ;}}
        public double SI { get { return this.sI; } }
        public double SJ{get {return this.sJ;}}
        public double SK{get {return this.sK;}}

        public double NI{get {return this.nI;}}
        public double NJ{get {return this.nJ;}}
        public double NK{get {return this.nK;}}

        public double DX{get {return this.dX;}}
        public double DY{get {return this.dY;}}    
        public double DZ{get {return this.dZ;}}

        public double StepW{get {return this.stepW;}}

        public double PX{get {return this.pX;}}
        public double PY{get {return this.pY;}}
        public double PZ{get {return this.pZ;}}
        public double PI { get { return this.pI; } }
        public double PJ{get {return this.pJ;}}
        public double PK{get {return this.pK;}}

        public int N { get { return this.n; } }

        public double EI { get { return this.eI; } }
        public double EJ { get { return this.eJ; } }
        public double EK { get { return this.eK; } }

        #endregion
    }
}
