/*
 * Holds a time value, a distance value and a list of property names for a job. The parsing
 * constructor separates the parameters named Time and Dis from the others, takes their numbers
 * where present, and turns the others into property names.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsOnMoveReportE: JobParameters
    {
        public ParamsOnMoveReportE(JobTag tag,
                                   ReceiveJobResponseDelegate responseDelegate,
                                   double time, double dis, string[] properties)
            : base(tag, responseDelegate)
        {
            this.time = time;
            this.dis = dis;
            this.properties = properties;
        }
        public ParamsOnMoveReportE(JobTag tag,
                                   ReceiveJobResponseDelegate responseDelegate,
                                   CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParameterMethods(parameters);
            CommandParameter[] specials, props;
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { "Time", "Dis" }, true, true, out specials, out props);
            // Time and Dis are read by position in the name array, and a missing entry or one not
            // of MethodNumerical type leaves NaN. For Time(0.5) alone, time is 0.5 and dis is NaN.
            this.time = (specials[0] != null && specials[0].ParameterType == CommandParameterType.MethodNumerical) ? specials[0].NumberValue : double.NaN;
            this.dis = (specials[1] != null && specials[1].ParameterType == CommandParameterType.MethodNumerical) ? specials[1].NumberValue : double.NaN;
            properties = ParameterUtility.GetPropertyNames(props);
        }

        private double time;
        private double dis;
        private string[] properties;

        public double Time { get { return time; } }
        public double Dis { get { return dis; } }
        public string[] Properties { get { return properties; } }

    }
}
