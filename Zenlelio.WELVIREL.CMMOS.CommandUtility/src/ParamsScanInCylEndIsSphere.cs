/*
 * Holds the 23 double values of a scan job: the triples cX..cZ, cI..cK, sX..sZ, sI..sK and dX..dZ,
 * a value stepW, a triple eX..eZ, a value dia, and a triple eI..eK. The typed constructor stores
 * them as given. The parameter constructor checks for exactly 23 Numerical parameters and copies
 * them by position. Unlike the other scan parameter classes it has no integer n, so every value is
 * kept as read. The fields are written only in the constructors and exposed through read-only
 * properties.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsScanInCylEndIsSphere: JobParameters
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

        private double stepW;

        /// <summary>
        /// eX..eZ and eI..eK are separate triples despite the shared prefix; they come from indices
        /// 16 to 18 and 20 to 22, with dia between them.
        /// </summary>
        private double eX;
        private double eY;
        private double eZ;

        /// <summary>
        /// dia sits at parameter index 19, between the two e triples.
        /// </summary>
        private double dia;

        private double eI;
        private double eJ;
        private double eK;
        #endregion

        #region c'tor

        /// <summary>
        /// Stores every argument as given, without the count or type checks of the other
        /// constructor; its argument order is the same as the parameter index order.
        /// </summary>
        public ParamsScanInCylEndIsSphere(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            double cX, double cY, double cZ, double cI, double cJ, double cK, double sX, double sY, double sZ, double sI, double sJ, double sK,
            double dX, double dY, double dZ, double stepW, double eX, double eY, double eZ, double dia, double eI, double eJ, double eK)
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
            this.eX = eX;
            this.eY = eY;
            this.eZ = eZ;
            this.dia = dia;
            this.eI = eI;
            this.eJ = eJ;
            this.eK = eK;
        }

        public ParamsScanInCylEndIsSphere(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // 23 is the sum of the layout below: c and s triples (12), d (3), stepW (1), eX..eZ
            // (3), dia (1) and eI..eK (3). A change to the layout needs this count and the later
            // indices changed together.
            ParameterUtility.AssertExactParameterCount(parameters, 23);
            // Every entry must be Numerical, so NumberValue can be read at each index without a
            // per-parameter type check.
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
            this.eX = parameters[16].NumberValue;
            this.eY = parameters[17].NumberValue;
            this.eZ = parameters[18].NumberValue;
            // Index 19 is the only single value between the two e triples; shifting it would move
            // eX..eZ and eI..eK into each other's fields without any check noticing.
            this.dia = parameters[19].NumberValue;
            this.eI = parameters[20].NumberValue;
            this.eJ = parameters[21].NumberValue;
            this.eK = parameters[22].NumberValue;
        }

        #endregion

        #region Accessors

        public double CX { get { return this.cX; } }
        public double CY { get { return this.cY; } }
        public double CZ { get { return this.cZ; } }
        public double CI { get { return cI; } }
        public double CJ { get { return this.cJ; } }
        public double CK { get { return this.cK; } }

        public double SX { get { return this.sX; } }
        public double SY { get { return this.sY; } }
        public double SZ { get { return this.sZ; } }
        public double SI { get { return this.sI; } }
        public double SJ { get { return this.sJ; } }
        public double SK { get { return this.sK; } }

        public double DX { get { return this.dX; } }
        public double DY { get { return this.dY; } }
        public double DZ { get { return this.dZ; } }

        public double StepW { get { return this.stepW; } }

        public double EX { get { return this.eX; } }
        public double EY { get { return this.eY; } }
        public double EZ { get { return this.eZ; } }

        public double Dia { get { return this.dia; } }

        public double EI { get { return this.eI; } }
        public double EJ { get { return this.eJ; } }
        public double EK { get { return this.eK; } }

        #endregion
    }
}
