/*
 * Nine dialog kinds, implicitly numbered 0 to 8 in listed order.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum StylusCalibrationParameterDialogKind
    {
        Meas, RotMeas, RotMeasRefTool, Trigger, RotTrigger, RotTriggerRefTool, LineScanner, Manual, MeasCamera2D
    }
}
