/*
 * Collects the settings for creating a reference sphere and hands them to a job through read-only
 * properties. There are two ways to fill it. One constructor takes every value as a typed
 * argument. The other reads named command parameters, matching names without regard to case and
 * keeping only the ones that are present. Any setting that is not supplied keeps its type default:
 * null for strings and arrays, 0 for numbers and angles.
 */
using System.Linq;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZCreateRefSphereProps : JobParameters
    {
        private string _name;
        private string _serialNumber;
        private string _standName;
        private string _sphereName;
        private double _deviation;
        private double _radius;
        private double[] _position;
        private int _rotationAngle;
        private double _roundness;
        private double[] _posSecurityPosition;
        private double[] _negSecurityPosition;
        private double _shaftRadius;
        private int _tiltAngle;
        private double _tempCoeff;

        /// <summary>
        /// Passes null for both the tag and the response delegate to the base. The arrays are
        /// stored by reference, so later changes the caller makes to them show through Position and
        /// the security-position properties.
        /// </summary>
        public ParamCZCreateRefSphereProps(string name, string standName, string spherName, string serialNumber,
            double deviation, double radius, double[] position, int rotationAngle, double roundness,
            double[] posSecurityPosition, double[] negSecurityPosition, double shaftRadius, int tiltAngle, double tempCoeff)
            : base(null, null)
        {
            this._name = name;
            this._standName = standName;
            this._sphereName = spherName;
            this._serialNumber = serialNumber;
            this._deviation = deviation;
            this._radius = radius;
            this._rotationAngle = rotationAngle;
            this._roundness = roundness;
            this._position = position;
            this._posSecurityPosition = posSecurityPosition;
            this._negSecurityPosition = negSecurityPosition;
            this._shaftRadius = shaftRadius;
            this._tiltAngle = tiltAngle;
            this._tempCoeff = tempCoeff;
        }

        public ParamCZCreateRefSphereProps(Zenlelio.WELVIREL.CMMOS.DMEInterface.JobTag tag, Zenlelio.WELVIREL.CMMOS.DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // This assertion runs before the dictionary is built, so it sees the raw parameter
            // array.
            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            // Keys are lowercased with ToLowerInvariant, so "ShaftRadius" and "SHAFTRADIUS" both
            // match "shaftradius". Two parameters whose names differ only in case give the same
            // key, and ToDictionary then throws ArgumentException.
            Dictionary<string, CommandParameter> dic = parameters.ToDictionary(v => v.MethodName.ToLowerInvariant(), v => v);

            if(dic.ContainsKey("name"))
            {
                _name = dic["name"].StringValue;
            }
            if (dic.ContainsKey("serialnumber"))
            {
                _serialNumber = dic["serialnumber"].StringValue;
            }
            // The parameter keys "stand" and "sphere" fill _standName and _sphereName. The key
            // names are not the field names.
            if (dic.ContainsKey("stand"))
            {
                _standName = dic["stand"].StringValue;
            }
            if (dic.ContainsKey("sphere"))
            {
                _sphereName = dic["sphere"].StringValue;
            }
            if (dic.ContainsKey("deviation"))
            {
                _deviation = dic["deviation"].NumberValue;
            }
            if (dic.ContainsKey("radius"))
            {
                _radius = dic["radius"].NumberValue;
            }
            if (dic.ContainsKey("roundness"))
            {
                _roundness = dic["roundness"].NumberValue;
            }
            if (dic.ContainsKey("shaftradius"))
            {
                _shaftRadius = dic["shaftradius"].NumberValue;
            }
            // Vector parameters are read through VectorValues and stored as the same array
            // instance.
            if (dic.ContainsKey("position"))
            {
                _position = dic["position"].VectorValues;
            }
            // The key "tempcoeff" is exposed as TemperatureCoefficient.
            if (dic.ContainsKey("tempcoeff"))
            {
                _tempCoeff = dic["tempcoeff"].NumberValue;
            }
            if (dic.ContainsKey("rotationangle"))
            {
                // The cast to int truncates toward zero, so 45.9 becomes 45 and -2.7 becomes -2.
                // The same cast applies to "tiltangle" below.
                _rotationAngle = (int)dic["rotationangle"].NumberValue;
            }
            if (dic.ContainsKey("negsecurityposition"))
            {
                _negSecurityPosition = dic["negsecurityposition"].VectorValues;
            }
            if (dic.ContainsKey("possecurityposition"))
            {
                _posSecurityPosition = dic["possecurityposition"].VectorValues;
            }
            if (dic.ContainsKey("tiltangle"))
            {
                _tiltAngle = (int)dic["tiltangle"].NumberValue;
            }
        }

        /// <summary>
        /// The getters only return the stored fields. Array properties hand out the stored instance
        /// itself, not a copy.
        /// </summary>
        public string Name { get { return _name; } }
        public string StandName { get { return _standName; } }
        public string SphereName { get { return _sphereName; } }
        public string SerialNumber { get { return _serialNumber; } }
        public double Deviation { get { return _deviation; } }
        public double Radius { get { return _radius; } }
        public double[] Position { get { return _position; } }
        public double Roundness { get { return _roundness; } }
        public double[] PosSecurityPosition { get { return _posSecurityPosition; } }
        public double[] NegSecurityPosition { get { return _negSecurityPosition; } }
        public double ShaftRadius { get { return _shaftRadius; } }
        public int TiltAngle { get { return _tiltAngle; } }
        public double TemperatureCoefficient { get { return _tempCoeff; } }
        public int RotationAngle { get { return _rotationAngle; } }
    }
}
