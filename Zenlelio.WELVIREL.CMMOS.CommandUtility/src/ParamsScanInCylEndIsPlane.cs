/*
 * Holds the 26 values of a scan job: the triples cX..cZ, cI..cK, sX..sZ, sI..sK and dX..dZ, a
 * value stepW, the triples pX..pZ and pI..pK, an integer n, and a final triple eI..eK. The typed
 * constructor stores them as given. The parameter constructor checks that exactly 26 Numerical
 * parameters arrived and copies them strictly by position. Fields are written only in the
 * constructors and read through same-named properties, so an instance does not change after
 * construction.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsScanInCylEndIsPlane: JobParameters
    {
        #region Member Variables

        private double cX;
        private double cY;
        private double cZ;

        private double cI;
        private double cJ;
        private double cK;

        private double sX;
        private double sY;
        private double sZ;

        private double sI;
        private double sJ;
        private double sK;

        private double dX;
        private double dY;
        private double dZ;

        /// <summary>
        /// stepW is the one lone double in the layout and comes from parameter index 15, between
        /// the d triple and the p triples.
        /// </summary>
        private double stepW;
        
        private double pX;
        private double pY;
        private double pZ;

        private double pI;
        private double pJ;
        private double pK;

        /// <summary>
        /// n is the only integer field; the parameter constructor reads it from index 22 as a
        /// double and truncates it.
        /// </summary>
        private int n;

        private double eI;
        private double eJ;
        private double eK;
        #endregion

        #region c'tor

        /// <summary>
        /// Stores every argument as given, with no count, type or vector-length checks. The
        /// argument order matches the parameter indices used by the other constructor, so both ways
        /// of building produce the same layout.
        /// </summary>
        public ParamsScanInCylEndIsPlane(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            double cX, double cY, double cZ, double cI, double cJ, double cK, double sX, double sY, double sZ, double sI, double sJ, double sK,
            double dX, double dY, double dZ, double stepW, double pX, double pY, double pZ, double pI, double pJ, double pK, int n,
            double eI, double eJ, double eK)
            : base(tag, responseDelegate)
        {
            this.cX = cX;
            this.cY = cY;
            this.cZ = cZ;
            this.cI = cI;
            this.cJ = cJ;
            this.cK = cK;
            this.sX = sX;
            this.sY = sY;
            this.sZ = sZ;
            this.sI = sI;
            this.sJ = sJ;
            this.sK = sK;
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

        public ParamsScanInCylEndIsPlane(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // 26 is the sum of the layout below: c and s triples (12), d (3), stepW (1), p triples
            // (6), n (1) and e (3). Adding or moving a field means changing this number and every
            // index after it.
            ParameterUtility.AssertExactParameterCount(parameters, 26);
            // Every parameter must be Numerical, including the one that becomes n, so NumberValue
            // is meaningful for each index read below.
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            this.cX = parameters[0].NumberValue;
            this.cY = parameters[1].NumberValue;
            this.cZ = parameters[2].NumberValue;
            this.cI = parameters[3].NumberValue;
            this.cJ = parameters[4].NumberValue;
            this.cK = parameters[5].NumberValue;
            this.sX = parameters[6].NumberValue;
            this.sY = parameters[7].NumberValue;
            this.sZ = parameters[8].NumberValue;
            this.sI = parameters[9].NumberValue;
            this.sJ = parameters[10].NumberValue;
            this.sK = parameters[11].NumberValue;
            this.dX = parameters[12].NumberValue;
            this.dY = parameters[13].NumberValue;
            this.dZ = parameters[14].NumberValue;
            this.stepW = parameters[15].NumberValue;
            this.pX = parameters[16].NumberValue;
            this.pY = parameters[17].NumberValue;
            this.pZ = parameters[18].NumberValue;
            this.pI = parameters[19].NumberValue;
            this.pJ = parameters[20].NumberValue;
            this.pK = parameters[21].NumberValue;
            // The cast truncates toward zero, so 3.7 gives n = 3 and -2.7 gives -2; a fractional
            // value is not rejected.
            this.n = (int)parameters[22].NumberValue;
            this.eI = parameters[23].NumberValue;
            this.eJ = parameters[24].NumberValue;
            this.eK = parameters[25].NumberValue;
        }

        #endregion

        #region Accessors

        public double CX{get {return this.cX;}}
        public double CY{get {return this.cY;}}
        public double CZ{get {return this.cZ;}}
        public double CI{get {return cI;}}
        public double CJ{get {return this.cJ;}}
        public double CK{get {return this.cK;}}
        
        public double SX{get {return this.sX;}}
        public double SY{get {return this.sY;}}
        public double SZ{get {return this.sZ;}}
        public double SI{get {return this.sI;}}
        public double SJ{get {return this.sJ;}}
        public double SK{get {return this.sK;}}
        
        public double DX{get {return this.dX;}}
        public double DY{get {return this.dY;}}    
        public double DZ{get {return this.dZ;}}

        public double StepW{get {return this.stepW;}}

        public double PX{get {return this.pX;}}
        public double PY{get {return this.pY;}}
        public double PZ{get {return this.pZ;}}
        public double PI{get {return this.pI;}}
        public double PJ{get {return this.pJ;}}
        public double PK{get {return this.pK;}}

        public int N { get { return this.n; } }

        public double EI { get { return this.eI; } }
        public double EJ { get { return this.eJ; } }
        public double EK { get { return this.eK; } }

        #endregion
    }
}
