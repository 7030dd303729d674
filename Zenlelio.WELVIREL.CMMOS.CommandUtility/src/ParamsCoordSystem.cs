/*
 * Defines parameter holders for coordinate system and raw data jobs. Each class has one
 * constructor that takes typed values directly and one that checks a command's parameters and
 * copies them into private fields, which read-only properties expose. Most classes take a single
 * string name. ParamRawDataBinSetup turns a format symbol, a port number and an on/off symbol into
 * typed settings, and ParamSaveNamedCsyTransformation takes a name followed by six numbers.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamDeleteCoordSystem : JobParameters
    {
        #region Constructor
        /// <summary>
        /// The name is stored as given, without any check.
        /// </summary>
        public ParamDeleteCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string csyName)
            : base(tag, responseDelegate)
        {
            this.csyName = csyName;
        }

        public ParamDeleteCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Exactly one parameter is required and it must be a string; a name such as Part1
            // passes, while a number or a second parameter is rejected before the value is read.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            csyName = parameters[0].StringValue;
        }
        #endregion

        #region Properties
        public string CsyName { get { return csyName; } }
        private string csyName;
        #endregion
    }

    /// <summary>
    /// Carries one coordinate system name, in the same form as ParamDeleteCoordSystem.
    /// </summary>
    public class ParamGetNamedCsyTransformation : JobParameters
    {
        #region Constructor
        public ParamGetNamedCsyTransformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string csyName)
            : base(tag, responseDelegate)
        {
            this.csyName = csyName;
        }

        public ParamGetNamedCsyTransformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Uses the same single-string check as ParamDeleteCoordSystem; the value becomes
            // CsyName.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            csyName = parameters[0].StringValue;
        }
        #endregion

        #region Properties
        public string CsyName { get { return csyName; } }
        private string csyName;
        #endregion
    }

    /// <summary>
    /// Carries one acquisition name under the same single-string rule.
    /// </summary>
    public class ParamGetRawDataBin : JobParameters
    {
        #region Constructor
        public ParamGetRawDataBin(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string acqName)
            : base(tag, responseDelegate)
        {
            this.acqName = acqName;
        }

        public ParamGetRawDataBin(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Uses the same single-string check as ParamDeleteCoordSystem; the value becomes
            // AcqName.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            acqName = parameters[0].StringValue;
        }
        #endregion

        #region Properties
        public string AcqName {  get { return acqName; } }
        private string acqName;
        #endregion
    }

    /// <summary>
    /// Carries one coordinate system name under the same single-string rule.
    /// </summary>
    public class ParamLoadCoordSystem : JobParameters
    {
        #region Constructor
        public ParamLoadCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string csyName)
            : base(tag, responseDelegate)
        {
            this.csyName = csyName;
        }

        public ParamLoadCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Uses the same single-string check as ParamDeleteCoordSystem; the value becomes
            // CsyName.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            csyName = parameters[0].StringValue;
        }
        #endregion

        #region Properties
        public string CsyName { get { return csyName; } }
        private string csyName;
        #endregion
    }

    /// <summary>
    /// Holds the format, port and live flag for raw data transmission setup; values parsed from
    /// parameters fall back to None, 0 and false when they are not recognised.
    /// </summary>
    public class ParamRawDataBinSetup : JobParameters
    {
        private RawDataTransmissionFormat _Format;
        private int _Port;
        private bool _IsLive;

        #region Constructor
        /// <summary>
        /// The typed constructor takes values as given, so a port of 0 or a format of None can
        /// arrive this way too.
        /// </summary>
        public ParamRawDataBinSetup(JobTag tag, ReceiveJobResponseDelegate responseDelegate, RawDataTransmissionFormat format, int port, bool liveMode)
            : base(tag, responseDelegate)
        {
            this._Format = format;
            this._Port = port;
            this._IsLive = liveMode;
        }

        public ParamRawDataBinSetup(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Three parameters in a fixed order: a symbol for the format, a number for the port
            // and a symbol for live mode.
            ParameterUtility.AssertExactParameterCount(parameters, 3);
            ParameterUtility.AssertSingleParameterType(parameters, 0, CommandParameterType.Symbol);
            ParameterUtility.AssertSingleParameterType(parameters, 1, CommandParameterType.Numerical);
            ParameterUtility.AssertSingleParameterType(parameters, 2, CommandParameterType.Symbol);
            InitFormat(parameters[0].StringValue);
            // The port number goes through its string form and int.TryParse, so 8080 gives 8080,
            // while 8080.5 or 30000000000 does not parse and leaves the port at 0.
            InitPort(parameters[1].NumberValue.ToString());
            InitLiveMode(parameters[2].StringValue);
        }

        private void InitFormat(string format)
        {
            // Matching ignores case through ToLower, so Float and FLOAT both give Float; any
            // unknown symbol gives None.
            switch (format.ToLower())
            {
                case "float":
                    this._Format = RawDataTransmissionFormat.Float;
                    return;
                case "double":
                    this._Format = RawDataTransmissionFormat.Double;
                    return;
                case "czmatlabdouble":
                    this._Format = RawDataTransmissionFormat.CzMatlabDouble;
                    return;
                case "int32":
                    this._Format = RawDataTransmissionFormat.Int32;
                    return;
                case "byte":
                    this._Format = RawDataTransmissionFormat.Byte;
                    return;
                default:
                    this._Format = RawDataTransmissionFormat.None;
                    return;
            }
        }

        private void InitPort(string portName)
        {
            // The return value is ignored; on failure TryParse writes 0 into _Port.
            int.TryParse(portName, out this._Port);
        }

        private void InitLiveMode(string liveMode)
        {
            string who = liveMode.ToLower();
            // Only on, in any letter case, switches live mode on; every other value, including off
            // or misspelled text, leaves it false.
            if (who == "on")
            {
                this._IsLive = true;
                return;
            }
            this._IsLive = false;
        }
        #endregion

        #region Properties
        public RawDataTransmissionFormat Format { get { return _Format; } }
        public int Port { get { return _Port; } }
        public bool IsLive { get { return _IsLive; } }
        #endregion
    }

    /// <summary>
    /// Carries one coordinate system name under the same single-string rule.
    /// </summary>
    public class ParamSaveActiveCoordSystem : JobParameters
    {
        #region Constructor
        public ParamSaveActiveCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string csyName)
            : base(tag, responseDelegate)
        {
            this.csyName = csyName;
        }

        public ParamSaveActiveCoordSystem(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Uses the same single-string check as ParamDeleteCoordSystem; the value becomes
            // CsyName.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            csyName = parameters[0].StringValue;
        }
        #endregion

        #region Properties
        public string CsyName { get { return csyName; } }
        private string csyName;
        #endregion
    }

    /// <summary>
    /// Holds a name plus x0, y0, z0, theta, psi and phi for saving a named transformation.
    /// </summary>
    public class ParamSaveNamedCsyTransformation : JobParameters
    {
        #region Constructor
        /// <summary>
        /// Offsets and angles are stored as given, with no range check.
        /// </summary>
        public ParamSaveNamedCsyTransformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string csyName, double x0, double y0, double z0, double theta, double psi, double phi)
            : base(tag, responseDelegate)
        {
            this.csyName = csyName;
            this.x0 = x0;
            this.y0 = y0;
            this.z0 = z0;
            this.theta = theta;
            this.psi = psi;
            this.phi = phi;
        }

        public ParamSaveNamedCsyTransformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Seven parameters: a string name first, then six numbers read in the order x0, y0,
            // z0, theta, psi, phi.
            ParameterUtility.AssertExactParameterCount(parameters, 7);
            ParameterUtility.AssertMixedParameterTypes(parameters,
                CommandParameterType.String,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical);
            csyName = parameters[0].StringValue;
            x0 = parameters[1].NumberValue;
            y0 = parameters[2].NumberValue;
            z0 = parameters[3].NumberValue;
            theta = parameters[4].NumberValue;
            psi = parameters[5].NumberValue;
            phi = parameters[6].NumberValue;
        }
        #endregion

        #region Properties
        public string CsyName { get { return csyName; } }
        private string csyName;
        public double X0 { get { return x0; } }
        private double x0;
        public double Y0 { get { return y0; } }
        private double y0;
        public double Z0 { get { return z0; } }
        private double z0;
        public double Theta { get { return theta; } }
        private double theta;
        public double Psi { get { return psi; } }
        private double psi;
        public double Phi { get { return phi; } }
        private double phi;
        #endregion
    }
}
