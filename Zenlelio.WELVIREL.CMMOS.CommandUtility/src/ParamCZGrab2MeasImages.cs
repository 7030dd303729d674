/*
 * Holds two named measurement-image grabs, each with a name and an X, Y, Z triple, for a job
 * passed to JobParameters. The values come either straight from constructor arguments or from
 * eight command parameters that are checked for count and type before they are read.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZGrab2MeasImages : JobParameters
    {
        public ParamCZGrab2MeasImages(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string memName1, double x1, double y1, double z1, string memName2, double x2, double y2, double z2) :
            base(tag, responseDelegate)
        {
            this.memName1 = memName1;
            this.x1 = x1;
            this.y1 = y1;
            this.z1 = z1;

            this.memName2 = memName2;
            this.x2 = x2;
            this.y2 = y2;
            this.z2 = z2;
        }

        public ParamCZGrab2MeasImages(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // Minimum and maximum are both 8, so exactly eight parameters are accepted.
            ParameterUtility.AssertParameterCountRange(parameters, 8, 8);

            // Fields are filled only for exactly eight parameters; for any other count they would
            // keep their defaults, null names and zero coordinates.
            if (parameters.Length == 8)
            {
                // Expected order is name, three numbers, name, three numbers; indexes 0 and 4 are
                // the names, 1 to 3 and 5 to 7 the coordinates.
                ParameterUtility.AssertMixedParameterTypes(parameters, new[] { CommandParameterType.String, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.String, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical });

                memName1 = parameters[0].StringValue;
                x1 = parameters[1].NumberValue;
                y1 = parameters[2].NumberValue;
                z1 = parameters[3].NumberValue;

                memName2 = parameters[4].StringValue;
                x2 = parameters[5].NumberValue;
                y2 = parameters[6].NumberValue;
                z2 = parameters[7].NumberValue;  
            }
        }

        private string memName1;
        private string memName2;

        public string MemName1
        {
            get { return memName1; }
        }

        public string MemName2
        {
            get { return memName2; }
        }

        /// <summary>
        /// Coordinates of the first grab, read from parameters 1 to 3.
        /// </summary>
        private double x1;
        private double y1;
        private double z1;

        /// <summary>
        /// Coordinates of the second grab, read from parameters 5 to 7.
        /// </summary>
        private double x2;
        private double y2;
        private double z2;

        public double X1
        {
            get { return x1; }
        }

        public double Y1
        {
            get { return y1; }
        }

        public double Z1
        {
            get { return z1; }
        }

        public double X2
        {
            get { return x2; }
        }

        public double Y2
        {
            get { return y2; }
        }

        public double Z2
        {
            get { return z2; }
        }
    }
}
