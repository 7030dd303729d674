/*
 * Collects fixed name strings for undefined and absent holders, carriers and sensors and for two
 * tools, extending PredefinedToolnames.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Because these are public const, their values are copied into each assembly that uses them at
    /// compile time.
    /// </summary>
    public class StringConstants : PredefinedToolnames
    {
        public const string UndefHolder = "UnDefHolder";
        public const string NoHolder = "NoHolder";
        public const string UndefCarrier = "UnDefCarrier";
        public const string NoCarrier = "NoCarrier";
        public const string UndefSensor = "UnDefSensor";
        public const string NoSensor = "NoSensor";
        public const string LasercalTool = "LasercalTool";
        public const string EtalonTool = "EtalonTool";
    }
}
