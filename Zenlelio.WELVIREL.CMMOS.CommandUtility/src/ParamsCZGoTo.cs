using System;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using System.Linq;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Parameters for moving to a target given by X, Y, Z, R and the angles A, B, C. Any value left
    /// as NaN was not given and is taken as unset.
    /// </summary>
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

        public ParamsGoTo.GoToKind Kind { get; private set; }

        public DMEInterface.Property[] Properties { get; private set; }

        #endregion

        #region constants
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
        /// Sets all seven values, so Kind is always Coordinates and no properties are kept.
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
        /// Only the position and R are given here. A, B and C stay NaN, so they count as not given.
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
        /// Only the angles are given here. X, Y, Z and R stay NaN, so the move gives the
        /// orientation alone.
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

        /// <summary>
        /// Every known name is optional. A name that is missing gives NaN for a number and is not
        /// an error.
        /// </summary>
        public ParamsCZGoTo(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            CommandParameter[] fooParameters, fooUnknown;
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { _StringX, _StringY, _StringZ, _StringR, _StringA, _StringB, _StringC, _StringCoordSys, _StringShowAsHeadCoordinates }, true, false, out fooParameters, out fooUnknown);
            // ExtractNamedParameters can leave null slots for names it did not find. These are
            // removed here so the lookups below do not hit a null item.
            fooParameters = fooParameters.Where(i => i != null).ToArray<CommandParameter>();
            X = Y = Z = R = A = B = C = double.NaN;
            X = GetNumericValueOfCommandParameter(_StringX, fooParameters);
            Y = GetNumericValueOfCommandParameter(_StringY, fooParameters);
            Z = GetNumericValueOfCommandParameter(_StringZ, fooParameters);
            R = GetNumericValueOfCommandParameter(_StringR, fooParameters);
            A = GetNumericValueOfCommandParameter(_StringA, fooParameters);
            B = GetNumericValueOfCommandParameter(_StringB, fooParameters);
            C = GetNumericValueOfCommandParameter(_StringC, fooParameters);
            Kind = double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Z) && double.IsNaN(R) ? ParamsGoTo.GoToKind.Axes : ParamsGoTo.GoToKind.Coordinates;

            // SingleOrDefault throws if a name appears twice. If ShowAsHeadCoordinates or CoordSys
            // is missing, it keeps its default value. Only the value 1 counts
            // as true.
            var fooShowAsHead = fooParameters.SingleOrDefault(item => item.MethodName == _StringShowAsHeadCoordinates);
            ShowAsHeadCoordinates = fooShowAsHead != null && fooShowAsHead.NumberValue == 1;
            // Enum.Parse is case-sensitive and throws if the text does not name a CoordSystem
            // member.
            var fooCoordSys = fooParameters.SingleOrDefault(i=> i.MethodName == _StringCoordSys);
            if (fooCoordSys != null)
                CoordinateSystem = (CoordSystem)Enum.Parse(typeof(CoordSystem), fooCoordSys.StringValue);
        }

        /// <summary>
        /// Same rules as the command parameter constructor, but read from typed properties.
        /// </summary>
        public ParamsCZGoTo(JobTag tag, ReceiveJobResponseDelegate responseDelegate, DMEInterface.Property[] properties) : base(tag, responseDelegate)
        {
            // from properties
            Property[] fooParameters, fooUnknown;
            DMEInterface.Property.ExtractProperties(properties, new string[] { _StringX, _StringY, _StringZ, _StringR, _StringA, _StringB, _StringC, _StringCoordSys, _StringShowAsHeadCoordinates }, out fooParameters, out fooUnknown);
            fooParameters = fooParameters.Where(i => i!=null).ToArray<DMEInterface.Property>();

            X = Y = Z = R = A = B = C = double.NaN;
            X = GetNumericValueOfProperty(_StringX, fooParameters);
            Y = GetNumericValueOfProperty(_StringY, fooParameters);
            Z = GetNumericValueOfProperty(_StringZ, fooParameters);
            R = GetNumericValueOfProperty(_StringR, fooParameters);
            A = GetNumericValueOfProperty(_StringA, fooParameters);
            B = GetNumericValueOfProperty(_StringB, fooParameters);
            C = GetNumericValueOfProperty(_StringC, fooParameters);
            Kind = double.IsNaN(X) && double.IsNaN(Y) && double.IsNaN(Z) && double.IsNaN(R) ? ParamsGoTo.GoToKind.Axes : ParamsGoTo.GoToKind.Coordinates;

            // The 'as' cast gives null when the property is missing or is not numeric, and the
            // value then keeps its default.
            var fooShowAsHead = fooParameters.SingleOrDefault(item => item.Name == _StringShowAsHeadCoordinates) as PropertyNumericValue;
            ShowAsHeadCoordinates = fooShowAsHead != null && fooShowAsHead.NumericValue == 1;

            var fooCoordSys = fooParameters.SingleOrDefault(i => i.Name == _StringCoordSys) as PropertyStringValue;
            if (fooCoordSys != null)
                CoordinateSystem = (CoordSystem)Enum.Parse(typeof(CoordSystem), fooCoordSys.StringValue);
        }

        private double GetNumericValueOfCommandParameter(string name, CommandParameter[] properties)
        {
            double fooReturn = double.NaN;
            // Only method-style parameters match. Two with the same name make SingleOrDefault
            // throw.
            var fooProperty = properties.SingleOrDefault(p => p.IsMethod && p.MethodName == name);

            if (fooProperty != null)
            {
                fooReturn = fooProperty.NumberValue;
            }
            return fooReturn;
        }

        private string GetStringValueOfCommandParameter(string name, CommandParameter[] properties)
        {
            string fooReturn = string.Empty;
            var fooProperty = properties.SingleOrDefault(p => p.IsMethod && p.MethodName == name);

            if (fooProperty != null)
            {
                fooReturn = fooProperty.StringValue;
            }
            return fooReturn;
        }


        /// <summary>
        /// If the name is missing or the property is not numeric, the result is NaN. When a name
        /// repeats, the first one wins.
        /// </summary>
        private double GetNumericValueOfProperty(string name, DMEInterface.Property[] properties)
        {
            double fooReturn = double.NaN;
            var fooProperty = properties.FirstOrDefault(p => p.Name == name);

            if (fooProperty != null && fooProperty is DMEInterface.PropertyNumericValue)
            {
                fooReturn = (fooProperty as DMEInterface.PropertyNumericValue).NumericValue;
            }
            return fooReturn;
        }

        private string GetStringValueOfProperty(string name, DMEInterface.Property[] properties)
        {
            string fooReturn = string.Empty;
            var fooProperty = properties.FirstOrDefault(p => p.Name == name);

            if (fooProperty != null && fooProperty is DMEInterface.PropertyStringValue)
            {
                fooReturn = (fooProperty as DMEInterface.PropertyStringValue).StringValue;
            }
            return fooReturn;
        }

        public CoordSystem CoordinateSystem { get; private set; }

        public bool ShowAsHeadCoordinates { get; private set; }
    }
}
