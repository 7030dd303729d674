/*
 * Holds the parameters of two coordinate-system jobs: choosing a coordinate system, and setting a
 * transformation given by an offset and three angles. Each class can be built directly from typed
 * values or from a parsed CommandParameter array. The array form checks count and types through
 * ParameterUtility before reading any element, then keeps the values in private fields exposed by
 * read-only properties. Tag and response delegate pass through to JobParameters unchanged.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsSetCoordSystem : JobParameters
    {
        CoordSystem coordinateSystem;

        public ParamsSetCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CoordSystem coordinateSystem)
            : base(tag, responseDelegate)
        {
            this.coordinateSystem = coordinateSystem;
        }

        /// <summary>
        /// Expects exactly one Symbol parameter whose text must name a CoordSystem member; the enum
        /// value returned by AssertEnumSymbolCorrectness is cast back to CoordSystem.
        /// </summary>
        public ParamsSetCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Symbol);

            coordinateSystem = (CoordSystem)ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue, typeof(CoordSystem));
        }

        public CoordSystem CoordinateSystem
        {
            get
            {
                return coordinateSystem;
            }
        }
    }

    /// <summary>
    /// A CsyTransformation kind plus an offset x0, y0, z0 and three angles theta, psi and phi, all
    /// stored as given, with no unit conversion or normalisation.
    /// </summary>
    public class ParamsSetCsyTransformation : JobParameters
    {
        CsyTransformation transformation;
        double x0;
        double y0;
        double z0;
        double theta;
        double psi;
        double phi;

        public ParamsSetCsyTransformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CsyTransformation transformation, double x0, double y0, double z0, double theta, double psi, double phi)
            : base(tag, responseDelegate)
        {
            this.transformation = transformation;
            this.x0 = x0;
            this.y0 = y0;
            this.z0 = z0;
            this.theta = theta;
            this.psi = psi;
            this.phi = phi;
        }

        public ParamsSetCsyTransformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 7);
            // Position 0 must be a Symbol and positions 1 to 6 Numerical; this type array follows
            // the same order as the field assignments below, so both must change together.
            ParameterUtility.AssertMixedParameterTypes(parameters, new CommandParameterType[] { CommandParameterType.Symbol, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical, CommandParameterType.Numerical });

            transformation = (CsyTransformation)ParameterUtility.AssertEnumSymbolCorrectness(parameters[0].StringValue, typeof(CsyTransformation));
            // The offset comes first, then theta, psi and phi; for example parameters (symbol, 10,
            // 0, 5, 90, 0, 0) give x0 = 10, z0 = 5 and theta = 90.
            x0 = parameters[1].NumberValue;
            y0 = parameters[2].NumberValue;
            z0 = parameters[3].NumberValue;
            theta = parameters[4].NumberValue;
            psi = parameters[5].NumberValue;
            phi = parameters[6].NumberValue;
        }

        public CsyTransformation Transformation
        {
            get
            {
                return transformation;
            }
        }

        public double X0
        {
            get
            {
                return x0;
            }
        }

        public double Y0
        {
            get
            {
                return y0;
            }
        }

        public double Z0
        {
            get
            {
                return z0;
            }
        }

        public double Theta
        {
            get
            {
                return theta;
            }
        }

        public double Psi
        {
            get
            {
                return psi;
            }
        }

        public double Phi
        {
            get
            {
                return phi;
            }
        }
    }
}
