/*
 * Holds the 21 values of a scan job: the triples sX..sZ, sI..sK, nI..nK and dX..dZ, a value stepW,
 * a triple eX..eZ, a value dia, an integer n, and a final triple eI..eK. The typed constructor
 * stores them as given. The parameter constructor checks for exactly 21 Numerical parameters and
 * copies them by position, truncating n. The fields stay as built and are read through same-named
 * properties.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsScanInPlaneEndIsSphere:JobParameters
    {
        #region Member Variables

        private double sX;
        private double sY;
        private double sZ;

        private double sI;
        private double sJ;
        private double sK;

        private double nI;
        private double nJ;
        private double nK;

        private double dX;
        private double dY;
        private double dZ;

        private double stepW;

        /// <summary>
        /// eX..eZ and eI..eK are separate triples despite the shared prefix, read from indices 13
        /// to 15 and 18 to 20.
        /// </summary>
        private double eX;
        private double eY;
        private double eZ;

        /// <summary>
        /// dia comes from index 16 and n from index 17; both sit between the two e triples.
        /// </summary>
        private double dia;

        private int n;

        private double eI;
        private double eJ;
        private double eK;

        #endregion

        #region c'tor

        /// <summary>
        /// Stores every argument as given, with no checks; the argument order matches the parameter
        /// index order of the other constructor.
        /// </summary>
        public ParamsScanInPlaneEndIsSphere(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            double sX, double sY, double sZ, double sI, double sJ, double sK, double nI, double nJ, double nK,
            double dX, double dY, double dZ, double stepW, double eX, double eY, double eZ,
            double dia, int n, double eI, double eJ, double eK)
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
            this.eX = eX;
            this.eY = eY;
            this.eZ = eZ;
            this.dia = dia;
            this.n = n;
            this.eI = eI;
            this.eJ = eJ;
            this.eK = eK;
        }

        public ParamsScanInPlaneEndIsSphere(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // 21 is the sum of the layout below: s triples (6), nI..nK (3), d triple (3), stepW
            // (1), eX..eZ (3), dia (1), n (1) and eI..eK (3). Changing the layout means changing
            // this count and the later indices.
            ParameterUtility.AssertExactParameterCount(parameters, 21);
            // Every entry must be Numerical, so each NumberValue below, including the one cast
            // into n, comes from a numeric parameter.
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
            this.eX = parameters[13].NumberValue;
            this.eY = parameters[14].NumberValue;
            this.eZ = parameters[15].NumberValue;
            this.dia = parameters[16].NumberValue;
            // The cast truncates toward zero, so 3.2 gives n = 3; fractional input is not
            // rejected.
            this.n = (int)parameters[17].NumberValue;
            this.eI = parameters[18].NumberValue;
            this.eJ = parameters[19].NumberValue;
            this.eK = parameters[20].NumberValue;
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

        public double EX { get { return this.eX; } }
        public double EY { get { return this.eY; } }
        public double EZ { get { return this.eZ; } }

        public double Dia { get { return this.dia; } }
        public int N { get { return this.n; } }
        public double EI { get { return this.eI; } }
        public double EJ { get { return this.eJ; } }
        public double EK { get { return this.eK; } }

        #endregion
    }
}
