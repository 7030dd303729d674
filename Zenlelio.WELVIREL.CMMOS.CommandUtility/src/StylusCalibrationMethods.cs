/*
 * Lists calibration methods with implicit values starting at 0, so each value depends on its
 * position in the list; inserting a member shifts every later one, including the final Unknown at
 * 19.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum StylusCalibrationMethods
    {
        FlexCompensationStatic,
        FlexCompensationDynamic,
        FlexCompensationStaticDynamic,
        SinglePoints6WithoutFlexCompensation,
        SinglePoints6,
        Manual,
        CompleteQualification,
        TurnAroundQualification,
        FittingQualification,
        ExtendedFittingQualification,
        MainStylusQualification,
        BesideStylusQualification,
        RepeatQualification,
        SweeperFull,
        DetermineRefNormal,
        DetermineRefNormalRe,
        RelocateWithKnownPosition,
        RelocateWithUnknownPosition,
        CameraQualification2D,
        Unknown
    }
}
