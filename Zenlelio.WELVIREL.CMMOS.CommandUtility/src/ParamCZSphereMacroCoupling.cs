using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter for SphereMacroCoupling
    /// </summary>
    public class ParamCZSphereMacroCoupling : JobParameters
    {
        private double x = 0;
        private double y = 0;
        private double z = 0;
        private double radius = 0;
        private int noOfPoints = 0;
        private int fixedRadius = 0;
        private double angle=0;


        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer SphereMacroCoupling
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="x">x position of center</param>
        /// <param name="y">y position of center</param>
        /// <param name="z">z position of center</param>
        /// <param name="radius">radius</param>
        /// <param name="noOfPoints">the number of points</param>
        /// <param name="fixedRadius">constant coupling radius</param>
        /// <param name="angle">start angle</param>
        public ParamCZSphereMacroCoupling(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double x, double y, double
            z, double radius, int noOfPoints, int fixedRadius, double angle)
            :base(tag,responseDelegate)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.radius = radius;
            this.noOfPoints = noOfPoints;
            this.fixedRadius = fixedRadius;
            this.angle = angle;
        }


	/// <summary>
        /// Konstruktor von Aktion's Parameter fuer SphereMacroCoupling
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">Die Parameter ab Position 2</param>
        public ParamCZSphereMacroCoupling(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            CommandParameter[] methodParameters;
            CommandParameter[] unknownParameters;
            // The named parameters are matched into the order given, so methodParameters[i]
            // belongs to the i-th name; a missing name leaves a null slot.
            ParameterUtility.ExtractNamedParameters(parameters,
                new string[] { "X", "Y", "Z", "Radius", "NoOfPt", "FixedRadius", "Angle"}, true, false,
                out methodParameters, out unknownParameters);

            // assign parameters:
            x = methodParameters[0] != null && methodParameters[0].ParameterType == CommandParameterType.MethodNumerical ?
                methodParameters[0].NumberValue : double.NaN;
            // A center coordinate that is missing or not method-numerical becomes NaN, so a
            // consumer can tell it was not given.
            y = methodParameters[1] != null && methodParameters[1].ParameterType == CommandParameterType.MethodNumerical ?
                methodParameters[1].NumberValue : double.NaN;
            z = methodParameters[2] != null && methodParameters[2].ParameterType == CommandParameterType.MethodNumerical ?
                methodParameters[2].NumberValue : double.NaN;
            // A missing radius defaults to 0.
            radius = methodParameters[3] != null && methodParameters[3].ParameterType ==
                CommandParameterType.MethodNumerical ? methodParameters[3].NumberValue : 0.0;
            // A missing point count or fixed-radius flag defaults to 0; values given are truncated
            // to int.
            noOfPoints = methodParameters[4] != null && methodParameters[4].ParameterType ==
                CommandParameterType.MethodNumerical ? (int)methodParameters[4].NumberValue : 0;
            fixedRadius = methodParameters[5] != null && methodParameters[5].ParameterType ==
                CommandParameterType.MethodNumerical ? (int)methodParameters[5].NumberValue : 0;
            // A missing start angle defaults to 180.
            angle = methodParameters[6] != null && methodParameters[6].ParameterType ==
                CommandParameterType.MethodNumerical ? methodParameters[6].NumberValue : 180.0;
        }
	
		#region Properties

        /// <summary>
        /// the x coordinate of the center
        /// </summary>
        public double X
        {
            get { return x; }
        }

        /// <summary>
        /// the y coordinate of the center
        /// </summary>
        public double Y
        {
            get { return y; }
        }

        /// <summary>
        /// the z coordinate of the center
        /// </summary>
        public double Z
        {
            get { return z; }
        }

        /// <summary>
        /// the radius
        /// </summary>
        public double Radius
        {
            get { return radius; }
        }

        /// <summary>
        /// the number of points
        /// </summary>
        public int NoOfPoints
        {
            get { return noOfPoints; }
        }

        /// <summary>
        /// the constant coupling radius
        /// </summary>
        public int FixedRadius
        {
            get { return fixedRadius; }
        }

        /// <summary>
        /// the start angle
        /// </summary>
        public double Angle
        {
            get { return angle; }
        }       
        
        #endregion
    }
}
