/*
 * Holds which color to activate on one named illumination object of an illumination set. It is
 * built from typed arguments or from a command parameter list.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZIlluminationSelectActiveColor : JobParameters
    {
        /// <summary>
        /// Name of the illumination set.
        /// </summary>
        public string IlluminationSetName { get; private set; }

        /// <summary>
        /// Name of the illumination object "RingLight" or "TrapLight"
        /// </summary>
        public string IlluminationObjectName { get; private set; }

        /// <summary>
        /// Color which should be activated
        /// </summary>
        public ColorOfIllumination Color { get; private set; }

        public ParamCZIlluminationSelectActiveColor(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string illuminationSetName, string illuminationObjectName, ColorOfIllumination color)
            : base(tag, responseDelegate)
        {
            IlluminationSetName = illuminationSetName;
            IlluminationObjectName = illuminationObjectName;

            Color = color;
        }

        public ParamCZIlluminationSelectActiveColor(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // No count or type check is made here: index 0 is the set name, 1 the object name and
            // 2 the color number.
            IlluminationSetName = parameters[0].StringValue;
            IlluminationObjectName = parameters[1].StringValue;


            // The number is truncated toward zero to an int and then cast to the enum, so 2.7
            // gives the member with value 2. A value with no matching member is kept as an unnamed
            // enum value rather than rejected.
            Color = (ColorOfIllumination)(int)parameters[2].NumberValue;
        }
    }
}
