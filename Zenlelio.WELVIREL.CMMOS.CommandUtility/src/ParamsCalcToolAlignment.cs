/*
 * Reads tool alignment requests from command parameters. ParamsCalcToolAlignment takes two or
 * three angles named Tool.A/B/C or FoundTool.A/B/C, all with the same prefix. ParamsCalcToolAngles
 * takes one Tool.Alignment or FoundTool.Alignment vector holding two direction triples. In both
 * classes the prefix Tool sets CurrentTool to true and FoundTool sets it to false.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCalcToolAlignment : JobParameters
    {
        /// <summary>
        /// Marks an angle that no parameter has set; A and B must be replaced, while C may keep it.
        /// </summary>
        private const double invalid = -999;
        #region constructor
        public ParamsCalcToolAlignment(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool currentTool, double toolA, double toolB, double toolC) : base(tag, responseDelegate)
        {
            this.angleA = toolA;
            this.angleB = toolB;
            this.angleC = toolC;
            this.currentTool = currentTool;
        }
        /// <summary>
        /// Two or three parameters are accepted, matching two required angles and an optional
        /// third.
        /// </summary>
        public ParamsCalcToolAlignment(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParameterCountRange(parameters, 2, 3);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);
            string[] acceptedNames = new string[] { "Tool.A", "Tool.B", "Tool.C", "FoundTool.A", "FoundTool.B", "FoundTool.C" };
            ParameterUtility.ExtractNamedParameters(parameters, acceptedNames, true, false, out var reqParameters, out var optParameters);
            string[] propertyNames = ParameterUtility.GetPropertyNames(reqParameters);
            for (int i = 0; i < propertyNames.Length; i++)
            {
                // Entries with an empty name are skipped.
                if (string.IsNullOrEmpty(propertyNames[i]))
                {
                    continue;
                }
                // The first named parameter fixes the prefix and every later one must match it:
                // Tool.A with Tool.B passes, while Tool.A with FoundTool.B throws.
                if (string.IsNullOrEmpty(prefix))
                {
                    prefix = propertyNames[i].Substring(0, propertyNames[i].IndexOf('.'));
                }
                if (propertyNames[i].Substring(0, propertyNames[i].IndexOf('.')) != prefix)
                {
                    throw new Zenlelio.WELVIREL.CMMOS.ErrorHandling.BadCommandParametersException(string.Format("Wrong parameters"));
                }
                // The single character after the dot picks the angle, so FoundTool.C gives the
                // prefix FoundTool and the text C.
                string text = propertyNames[i].Substring(propertyNames[i].IndexOf('.') + 1, 1);
                if (text == "A")
                {
                    this.angleA = reqParameters[i].NumberValue;
                }
                if (text == "B")
                {
                    this.angleB = reqParameters[i].NumberValue;
                }
                if (text == "C")
                {
                    this.angleC = reqParameters[i].NumberValue;
                }
            }
            // A and B are required and C is optional; a value sent as exactly -999 is treated the
            // same as a missing one.
            if (this.angleA == invalid || this.angleB == invalid)
            {
                throw new Zenlelio.WELVIREL.CMMOS.ErrorHandling.BadCommandParametersException(string.Format("Missing suitable angle"));
            }
            // prefix can still be empty here only if no name was processed, and in that case the
            // check above has already thrown.
            currentTool = (prefix == "Tool");
        }
        #endregion
        #region properties
        public double AngleA { get { return angleA; } }
        public double AngleB { get { return angleB; } }
        public double AngleC { get { return angleC; } }
        public bool CurrentTool { get { return currentTool; } }

        /// <summary>
        /// prefix is shared only between the loop steps of the constructor above.
        /// </summary>
        private string prefix = string.Empty;
        private double angleA = invalid;
        private double angleB = invalid;
        private double angleC = invalid;
        private bool currentTool = true;
        #endregion
    }

    public class ParamsCalcToolAngles : JobParameters
    {
        #region constructor
        public ParamsCalcToolAngles(JobTag tag, ReceiveJobResponseDelegate responseDelegate, bool currentTool, double i1, double j1, double k1, double i2, double j2, double k2) : base(tag, responseDelegate)
        {
            this.i1 = i1;
            this.j1 = j1;
            this.k1 = k1;
            this.i2 = i2;
            this.j2 = j2;
            this.k2 = k2;
            this.currentTool = currentTool;
        }

        public ParamsCalcToolAngles(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Exactly one parameter is allowed, so its name alone decides the prefix.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);
            string[] acceptedNames = new string[] { "Tool.Alignment", "FoundTool.Alignment" };
            ParameterUtility.ExtractNamedParameters(parameters, acceptedNames, true, false, out var reqParameters, out var optParameters);
            // The prefix is read from the one parameter that was sent, whichever of the two names it has.
            string[] propertyNames = ParameterUtility.GetPropertyNames(parameters);
            string text = propertyNames[0].Substring(0, propertyNames[0].IndexOf('.'));
            currentTool = text == "Tool";
            // The first six vector values are read as two triples: i1, j1, k1, then i2, j2, k2.
            this.i1 = parameters[0].VectorValues[0];
            this.j1 = parameters[0].VectorValues[1];
            this.k1 = parameters[0].VectorValues[2];
            this.i2 = parameters[0].VectorValues[3];
            this.j2 = parameters[0].VectorValues[4];
            this.k2 = parameters[0].VectorValues[5];
        }
        #endregion
        #region properties
        public double I1 { get { return i1; } }
        public double J1 { get { return j1; } }
        public double K1 { get { return k1; } }
        public double I2 { get { return i2; } }
        public double J2 { get { return j2; } }
        public double K2 { get { return k2; } }
        public bool CurrentTool { get { return currentTool; } }

        private double i1;
        private double j1;
        private double k1;
        private double i2;
        private double j2;
        private double k2;
        private bool currentTool = true;
        #endregion
    }
}
