namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// determine the arguments for a button click command 
    /// 
    /// </summary>
    public class GetButtonClickParamsSphereShaftDirection
    {
        /// <summary> 
        /// Rotate angle in deg
        /// </summary>
        public double RotateAngle;
        /// <summary> 
        /// Tilt angle in deg
        /// </summary>
        public double TiltAngle;
    }
}
