/*
 * Holds the target of a go-to move: a position X, Y, Z with R, and the tool angles A, B, C, plus
 * the coordinate system and whether to show head coordinates. Values can be given directly, read
 * from named command parameters, or read from DME properties, and any value not supplied is NaN.
 * Kind is Coordinates when at least one of X, Y, Z or R is set and Axes otherwise. The typed
 * constructors fix Kind, while the two parsing constructors work it out.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using System.Linq;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamsCZGoTo : JobParameters
    {
        #region members
        /// <summary>
        /// X in MCS (machine coordinate system)
        /// </summary>
        public double X { get; private set; }

        /// <summary>
        /// Y in MCS (machine coordinate system)
        /// </summary>
        public double Y { get; private set; }

        /// <summary>
        /// Z in MCS (machine coordinate system)
        /// </summary>
        public double Z { get; private set; }

        /// <summary>
        /// R (range to SC) in MCS (machine coordinate system)
        /// </summary>
        public double R { get; private set; }

        /// <summary>
        /// A angle in MCS (machine coordinate system)
        /// </summary>
        public double A { get; private set; }

        /// <summary>
        /// B angle in MCS (machine coordinate system)
        /// </summary>
        public double B { get; private set; }

        /// <summary>
        /// C angle in MCS (machine coordinate system)
        /// </summary>
        public double C { get; private set; }

        /// <summary>
        /// Coordinates or Axes; the two parsing constructors derive it from which values are NaN.
        /// </summary>
        public ParamsGoTo.GoToKind Kind { get; private set; }

        public DMEInterface.Property[] Properties { get; private set; }

        #endregion

        #region constants
        /// <summary>
        /// Names matched against parameter method names and property names; the three angles are
        /// looked up under the Tool. prefix.
        /// </summary>
        private const string _StringX = "X";
        private const string _StringY = "Y";
        private const string _StringZ = "Z";
        private const string _StringA = "Tool.A";
        private const string _StringB = "Tool.B";
        private const string _StringC = "Tool.C";
        private const string _StringR = "R";
        private const string _StringShowAsHeadCoordinates = "ShowAsHeadCoordinates";
        private const string _StringCoordSys = "CoordSys";
        #endregion
        /// <summary>
        /// Passes a null tag and a null response delegate to the base, so this object is built
        /// without a job tag.
        /// </summary>
        public ParamsCZGoTo(CoordSystem coordinateSystem, bool showHeadCoordinates, double x, double y, double z, double r, double a, double b, double c) :
            base(null, null)
        {
            X = x;
            Y = y;
            Z = z;
            R = r;
            A = a;
            B = b;
            C = c;
            Kind = ParamsGoTo.GoToKind.Coordinates;
            Properties = null;
            ShowAsHeadCoordinates = showHeadCoordinates;
            CoordinateSystem = coordinateSystem;

        }

        /// <summary>
        /// Position-only form: the three angles are NaN and Kind is Coordinates.
        /// </summary>
        public ParamsCZGoTo(CoordSystem coordinateSystem, bool showHeadCoordinates, double x, double y, double z, double r) :
            base(null, null)
        {
            X = x;
            Y = y;
            Z = z;
            R = r;
            A = double.NaN;
            B = double.NaN;
            C = double.NaN;
            Kind = ParamsGoTo.GoToKind.Coordinates;
            Properties = null;
            ShowAsHeadCoordinates = showHeadCoordinates;
            CoordinateSystem = coordinateSystem;
        }

        public ParamsCZGoTo(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CoordSystem coordinateSystem, bool showHeadCoordinates, double x, double y, double z, double r) :
            base(tag, responseDelegate)
        {
            X = x;
            Y = y;
            Z = z;
            R = r;
            A = double.NaN;
            B = double.NaN;
            C = double.NaN;
            Kind = ParamsGoTo.GoToKind.Coordinates;
            Properties = null;
            ShowAsHeadCoordinates = showHeadCoordinates;
            CoordinateSystem = coordinateSystem;
        }

        /// <summary>
        /// Angle-only form: X, Y, Z and R are NaN, which is what makes this the Axes kind.
        /// </summary>
        public ParamsCZGoTo(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CoordSystem coordinateSystem, bool showHeadCoordinates, double a, double b, double c) :
            base(tag, responseDelegate)
        {
            X = double.NaN;
            Y = double.NaN;
            Z = double.NaN;
            R = double.NaN;
            A = a;
            B = b;
            C = c;
            Kind = ParamsGoTo.GoToKind.Axes;
            Properties = null;
            ShowAsHeadCoordinates = showHeadCoordinates;
            CoordinateSystem = coordinateSystem;
        }

        public ParamsCZGoTo(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            CommandParameter[] requested, others;
            // Splits the list into the nine known names and the rest; names outside the nine land
            // in others and play no further part.
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { _StringX, _StringY, _StringZ, _StringR, _StringA, _StringB, _StringC, _StringCoordSys, _StringShowAsHeadCoordinates }, true, false, out requested, out others);
            // Null entries are dropped so the lookups below can read MethodName without a null
            // check.
            requested = requested.Where(i => i != null).ToArray<CommandParameter>();
            // Every value starts as NaN, and each lookup also returns NaN when its name is
            // missing.
            X = Y = Z = R = A = B = C = double.NaN;
            X = GetNumericValueOfCommandParameter(_StringX, requested);
            Y = GetNumericValueOfCommandParameter(_StringY, requested);
            Z = GetNumericValueOfCommandParameter(_StringZ, requested);
            R = GetNumericValueOfCommandParameter(_StringR, requested);
            A = GetNumericValueOfCommandParameter(_StringA, requested);
            B = GetNumericValueOfCommandParameter(_StringB, requested);
            C = GetNumericValueOfCommandParameter(_StringC, requested);
            // Axes only when X, Y, Z and R are all NaN. With only Tool.A = 10 the kind is Axes;
            // with X = 5 alone it is Coordinates. A list with none of the known names also gives
            // Axes.
            Kind = double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Z) && double.IsNaN(R) ? ParamsGoTo.GoToKind.Axes : ParamsGoTo.GoToKind.Coordinates;

            // SingleOrDefault throws if a name appears twice. If ShowAsHeadCoordinates or CoordSys
            // is missing, it keeps its default value. Only the value 1 counts
            // as true.
            var showAsHead = requested.SingleOrDefault(item => item.MethodName == _StringShowAsHeadCoordinates);
            ShowAsHeadCoordinates = showAsHead != null && showAsHead.NumberValue == 1;
            var coordSys = requested.SingleOrDefault(i=> i.MethodName == _StringCoordSys);
            // Enum.Parse matches the text against CoordSystem member names case-sensitively and
            // throws ArgumentException for text that names no member. Without this parameter,
            // CoordinateSystem keeps the enum's default.
            if (coordSys != null)
                CoordinateSystem = (CoordSystem)Enum.Parse(typeof(CoordSystem), coordSys.StringValue);
        }

        public ParamsCZGoTo(JobTag tag, ReceiveJobResponseDelegate responseDelegate, DMEInterface.Property[] properties) : base(tag, responseDelegate)
        {
            // from properties
            Property[] requested, others;
            // Same nine names as the parameter constructor, split out of the property array.
            DMEInterface.Property.ExtractProperties(properties, new string[] { _StringX, _StringY, _StringZ, _StringR, _StringA, _StringB, _StringC, _StringCoordSys, _StringShowAsHeadCoordinates }, out requested, out others);
            requested = requested.Where(i => i!=null).ToArray<DMEInterface.Property>();

            X = Y = Z = R = A = B = C = double.NaN;
            X = GetNumericValueOfProperty(_StringX, requested);
            Y = GetNumericValueOfProperty(_StringY, requested);
            Z = GetNumericValueOfProperty(_StringZ, requested);
            R = GetNumericValueOfProperty(_StringR, requested);
            A = GetNumericValueOfProperty(_StringA, requested);
            B = GetNumericValueOfProperty(_StringB, requested);
            C = GetNumericValueOfProperty(_StringC, requested);
            // Same rule as for command parameters: Axes only when X, Y, Z and R are all missing or
            // non-numeric.
            Kind = double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Z) && double.IsNaN(R) ? ParamsGoTo.GoToKind.Axes : ParamsGoTo.GoToKind.Coordinates;

            // The 'as' cast gives null when the property is missing or is not numeric, and the
            // value then keeps its default.
            var showAsHead = requested.SingleOrDefault(item => item.Name == _StringShowAsHeadCoordinates) as PropertyNumericValue;
            ShowAsHeadCoordinates = showAsHead != null && showAsHead.NumericValue == 1;

            var coordSys = requested.SingleOrDefault(i => i.Name == _StringCoordSys) as PropertyStringValue;
            // CoordSys must be a string property naming a CoordSystem member; Enum.Parse throws
            // for any other text.
            if (coordSys != null)
                CoordinateSystem = (CoordSystem)Enum.Parse(typeof(CoordSystem), coordSys.StringValue);
        }

        private double GetNumericValueOfCommandParameter(string name, CommandParameter[] parameters)
        {
            double result = double.NaN;
            // SingleOrDefault throws InvalidOperationException when two method parameters share
            // the name, so a repeated X fails rather than picking one. Non-method parameters are
            // never matched.
            var parameter = parameters.SingleOrDefault(p => p.IsMethod && p.MethodName == name);

            if (parameter != null)
            {
                result = parameter.NumberValue;
            }
            return result;
        }

        /// <summary>
        /// String counterpart of the method above, giving an empty string when the name is missing.
        /// </summary>
        private string GetStringValueOfCommandParameter(string name, CommandParameter[] parameters)
        {
            string result = string.Empty;
            var parameter = parameters.SingleOrDefault(p => p.IsMethod && p.MethodName == name);

            if (parameter != null)
            {
                result = parameter.StringValue;
            }
            return result;
        }


        private double GetNumericValueOfProperty(string name, DMEInterface.Property[] properties)
        {
            double result = double.NaN;
            // FirstOrDefault takes the first match, so unlike the command-parameter path a
            // repeated property name does not throw.
            var property = properties.FirstOrDefault(p => p.Name == name);

            // A property with the name but a non-numeric type gives NaN, the same as a missing
            // one.
            if (property != null && property is DMEInterface.PropertyNumericValue)
            {
                result = (property as DMEInterface.PropertyNumericValue).NumericValue;
            }
            return result;
        }

        private string GetStringValueOfProperty(string name, DMEInterface.Property[] properties)
        {
            string result = string.Empty;
            // Empty string when the property is missing or is not a string property.
            var property = properties.FirstOrDefault(p => p.Name == name);

            if (property != null && property is DMEInterface.PropertyStringValue)
            {
                result = (property as DMEInterface.PropertyStringValue).StringValue;
            }
            return result;
        }

        /// <summary>
        /// Set only by the typed constructors or when CoordSys is present; otherwise it holds the
        /// enum's default.
        /// </summary>
        public CoordSystem CoordinateSystem { get; private set; }

        /// <summary>
        /// True only when set by a typed constructor or when the parsed value equals exactly 1.
        /// </summary>
        public bool ShowAsHeadCoordinates { get; private set; }
    }
}
