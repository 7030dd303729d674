/*
 * Holds the parameters of a measurement-image grab: a name plus nine optional numbers x, y, z and
 * i through n. Each constructor either fills all nine or sets all nine to NaN, so in this class
 * NaN means the numbers were not given. The CommandParameter constructor accepts one or ten
 * parameters and checks their types before reading them.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGrabMeasImage : JobParameters
    {
        public ParamCZGrabMeasImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string memName) :
            base(tag, responseDelegate)
        {
            this.memName = memName;
            // NaN, not zero, marks these values as absent, so they can be told apart from a real
            // 0.0.
            this.x = double.NaN;
            this.y = double.NaN;
            this.z = double.NaN;
            this.i = double.NaN;
            this.j = double.NaN;
            this.k = double.NaN;
            this.l = double.NaN;
            this.m = double.NaN;
            this.n = double.NaN;
        }

        /// <summary>
        /// Sets all nine values as given; passing NaN for any of them makes that value look absent.
        /// </summary>
        public ParamCZGrabMeasImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string memName, double x, double y, double z, double i, double j, double k, double l, double m, double n) :
            base(tag, responseDelegate)
        {
            this.memName = memName;
            this.x = x;
            this.y = y;
            this.z = z;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            this.m = m;
            this.n = n;
        }

        public ParamCZGrabMeasImage(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Two valid signatures:
            // 1. String
            // 2. String, Double, Double, Double, Double, Double, Double, Double, Double, Double
            ParameterUtility.AssertAlternativeParameterCount(parameters, new[] { 1, 10 });

            // Ten parameters: index 0 is the name string and indexes 1 to 9 are read in order into
            // x, y, z, i, j, k, l, m and n.
            if(parameters.Length == 10)
            {
                ParameterUtility.AssertMixedParameterTypes(parameters, new[] { CommandParameterType.String, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical });

                x = parameters[1].NumberValue;
                y = parameters[2].NumberValue;
                z = parameters[3].NumberValue;
                i = parameters[4].NumberValue;
                j = parameters[5].NumberValue;
                k = parameters[6].NumberValue;
                l = parameters[7].NumberValue;
                m = parameters[8].NumberValue;
                n = parameters[9].NumberValue;
            }
            else
            {
                // One parameter: it must be a string, and all nine numbers become NaN just as in
                // the name-only constructor.
                ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

                x = double.NaN;
                y = double.NaN;
                z = double.NaN;
                i = double.NaN;
                j = double.NaN;
                k = double.NaN;
                l = double.NaN;
                m = double.NaN;
                n = double.NaN;
            }

            // Read after the branch because index 0 holds the name in both signatures.
            memName = parameters[0].StringValue;
        }

        #region Command specific results
        private string memName;
        /// <summary>
        /// x, y and z are read from parameters 1 to 3; i to n from parameters 4 to 9.
        /// </summary>
        private double x, y, z;
        private double i, j, k, l, m, n;

        public string MemName { get { return memName; } }
        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }
        public double I { get { return i; } }
        public double J { get { return j; } }
        public double K { get { return k; } }
        public double L { get { return l; } }
        public double M { get { return m; } }
        public double N { get { return n; } }
        #endregion
    }
}
