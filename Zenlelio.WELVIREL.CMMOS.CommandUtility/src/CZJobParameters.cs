/*
 * Holds the parameter objects for a family of CZ job commands. Each class derives from
 * JobParameters and passes the job tag and response delegate to the base constructor. Most classes
 * offer two ways to fill the same fields: a constructor taking typed values, and one that reads a
 * CommandParameter array, either by position or by name through
 * ParameterUtility.ExtractNamedParameters. The array constructors run ParameterUtility checks
 * before reading any value, substitute NaN, empty or default values for absent optional entries,
 * and turn string or numeric flags into bools. Values are exposed through getters only and do not
 * change after construction.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Parameters for loading a named CAA, plus an on/off status. In the array form both entries
    /// must be strings, so the status arrives as text.
    /// </summary>
    public class ParamCZLoadCAAOnCMM : JobParameters
    {
        private string caaName;
        private bool loadStatus;

        public ParamCZLoadCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string caaName, bool loadStatus)
        : base(tag, responseDelegate)
        {
            this.caaName = caaName;
            this.loadStatus = loadStatus;
        }

        public ParamCZLoadCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // These checks run before the positional reads below, which index entries 0 and 1
            // directly.
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.caaName = parameters[0].StringValue;
            // Only the exact text "1" yields true. "0", "true", "True", " 1" or an empty string
            // all yield false.
            this.loadStatus = (parameters[1].StringValue == "1") ? true : false;
        }

        public string CAAName { get { return this.caaName; } }
        public bool LoadStatus { get { return this.loadStatus; } }
    }

    /// <summary>
    /// Parameters naming a single matrix.
    /// </summary>
    public class ParamCZLoadMatrix : JobParameters
    {
        private string matrixName;

        public ParamCZLoadMatrix(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string matrixName)
        : base(tag, responseDelegate)
        {
            this.matrixName = matrixName;
        }

        public ParamCZLoadMatrix(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
              : base(tag, responseDelegate)
        {
            // Exactly one string entry is read, and it becomes MatrixName unchanged.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.matrixName = parameters[0].StringValue;
        }

        public string MatrixName { get { return this.matrixName; } }
    }

    /// <summary>
    /// Parameters naming one CAA correction type. Both constructors filter the name against a fixed
    /// list. A name not on the list does not raise an error; it leaves CAACorrectionType as the
    /// empty string.
    /// </summary>
    public class ParamCZMeasureTFBKTemperature : JobParameters
    {
        private string caaCorrectionType;

        /// <summary>
        /// The eighteen accepted names are every combination of x, y or z, then T or R, then x, y
        /// or z. They are compared with ==, so the match is exact and case-sensitive.
        /// </summary>
        private readonly string[] ValidArguments = { "xTx", "xTy", "xTz", "xRx", "xRy", "xRz", "yTx", "yTy", "yTz",
                                                     "yRx", "yRy", "yRz", "zTx", "zTy", "zTz", "zRx", "zRy", "zRz"};

        public ParamCZMeasureTFBKTemperature(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string caaCorrectionType)
        : base(tag, responseDelegate)
        {
            // Starting from the empty string means an unknown name or a null argument leaves the
            // property empty. For example, "xtx" does not equal "xTx" and gives "". The loop has
            // no break, but the names are distinct, so at most one of them matches.
            this.caaCorrectionType = "";
            foreach (var name in ValidArguments)
            {
                if (caaCorrectionType == name)
                {
                    this.caaCorrectionType = caaCorrectionType;
                }
            }
        }

        public ParamCZMeasureTFBKTemperature(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
              : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            // Applies the same list filter as the typed constructor, here to the first array entry
            // after the count and string-type checks.
            this.caaCorrectionType = "";
            foreach (var name in ValidArguments)
            {
                if (parameters[0].StringValue == name)
                {
                    this.caaCorrectionType = parameters[0].StringValue;
                }
            }
        }

        public string CAACorrectionType { get { return this.caaCorrectionType; } }
    }

    /// <summary>
    /// Carries a deviation and a minimum radius of curvature as plain doubles.
    /// </summary>
    public class ParamCZMoveOnCurveHint : JobParameters
    {
        private double deviation;
        private double minRadiusOfCurvature;

        public ParamCZMoveOnCurveHint(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, double deviation, double minRadiusOfCurvature)
       : base(tag, responseDelegate)
        {
            this.deviation = deviation;
            this.minRadiusOfCurvature = minRadiusOfCurvature;
        }

        public ParamCZMoveOnCurveHint(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
                : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            // Both entries must be numerical. No range check follows, so zero, negative or NaN
            // values are stored as given.
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            this.deviation = parameters[0].NumberValue;
            this.minRadiusOfCurvature = parameters[1].NumberValue;
        }

        public double Deviation { get { return this.deviation; } }

        public double MinRadiusOfCurvature { get { return this.minRadiusOfCurvature; } }
    }

    /// <summary>
    /// Parameters for a move report, read by name rather than by position. Time and Dis may be
    /// absent, CoordSys is read as an enum name, and ShowHeadCoordinates is a numeric flag.
    /// </summary>
    public class ParamsCZOnMoveReportE : JobParameters
    {
        private double time;
        private double dis;

        public ParamsCZOnMoveReportE(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate,
            double time, double dis, DMEInterface.CoordSystem coordSystem, bool showAsHeadCoordinates)
            : base(tag, responseDelegate)
        {
            this.time = time;
            this.dis = dis;
            CoordSystem = coordSystem;
            ShowAsHeadCoordinates = showAsHeadCoordinates;
        }

        public ParamsCZOnMoveReportE(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Runs the method-form check on every entry before names are looked up.
            ParameterUtility.AssertParameterMethods(parameters);
            CommandParameter[] values, remainder;
            // values comes back in the order of the names array: slot 0 is Time, 1 is Dis, 2 is
            // CoordSys and 3 is ShowHeadCoordinates. The null checks below treat a name that was
            // not given as a null slot. remainder is not inspected here, so extra names pass
            // without error.
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { "Time", "Dis", "CoordSys", "ShowHeadCoordinates" }, true, true, out values, out remainder);

            // A missing Time or Dis, or one that is not a numeric method value, becomes NaN.
            // Callers must test with double.IsNaN, because NaN compares unequal to every value,
            // including NaN.
            this.time = (values[0] != null) && (values[0].ParameterType == CommandParameterType.MethodNumerical) ? values[0].NumberValue : Double.NaN;
            this.dis = (values[1] != null) && (values[1].ParameterType == CommandParameterType.MethodNumerical) ? values[1].NumberValue : Double.NaN;
            // Enum.Parse matches the text against CoordSystem member names case-sensitively and
            // throws ArgumentException for an unknown name. It also accepts a numeric string such
            // as "2" and maps it to that underlying value.
            this.CoordSystem = (DMEInterface.CoordSystem)Enum.Parse(typeof(DMEInterface.CoordSystem), values[2].StringValue);

            // A missing or non-numeric flag counts as 0. Only exactly 1 gives true, so 2 or 0.5
            // gives false.
            var showAsHeadCoordinates = ((values[3] != null) && (values[3].ParameterType == CommandParameterType.MethodNumerical)) ? values[3].NumberValue : 0;
            ShowAsHeadCoordinates = (showAsHeadCoordinates == 1) ? true : false;
        }

        public double Time { get { return this.time; } }

        public double Dis { get { return this.dis; } }

        /// <summary>
        /// Set only in the constructors, so the value stays fixed once the object is built.
        /// </summary>
        public bool ShowAsHeadCoordinates { get; private set; }

        public DMEInterface.CoordSystem CoordSystem { get; private set; }

    }

    /// <summary>
    /// Parameters for positioning on a sphere: a center, a position, an i/j/k direction and a
    /// short-way flag. In the array form every part is optional and absent numbers become NaN.
    /// </summary>
    public class ParamCZPositionOnSphere : JobParameters
    {
        private double centerX;
        private double centerY;
        private double centerZ;
        private double positionX;
        private double positionY;
        private double positionZ;
        private double i;
        private double j;
        private double k;
        private bool driveShortWay;

        public ParamCZPositionOnSphere(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate,
            double centerX, double centerY, double centerZ,
            double positionX, double positionY, double positionZ,
            double i, double j, double k,
            bool driveShortWay)
            : base(tag, responseDelegate)
        {
            this.centerX = centerX;
            this.centerY = centerY;
            this.centerZ = centerZ;
            this.positionX = positionX;
            this.positionY = positionY;
            this.positionZ = positionZ;
            this.i = i;
            this.j = j;
            this.k = k;
            this.driveShortWay = driveShortWay;
        }

        public ParamCZPositionOnSphere(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
         : base(tag, responseDelegate)
        {
            // Seven or eight entries are accepted, which allows the optional R entry to be
            // omitted.
            ParameterUtility.AssertParameterCountRange(parameters, 7, 8);
            CommandParameter[] values, remainder;

            // Slots follow the names array. Uppercase X, Y and Z fill slots 0–2 (the center),
            // lowercase x, y and z fill slots 3–5 (the position), IJK fills slot 6 and R fills
            // slot 7. Center and position therefore differ only by the case of the name.
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { "X", "Y", "Z", "x", "y", "z", "IJK", "R" }, true, true, out values, out remainder);
            // Any entry whose name is not among the eight ends up in remainder and is rejected, so
            // a misspelled name fails here instead of being silently dropped.
            if (remainder.Length != 0)
            {
                throw new ErrorHandling.BadCommandParametersException("Unexpected parameter(s) encountered.");
            }

            // An absent coordinate becomes NaN, so a caller can tell "not given" from 0.
            centerX = values[0] == null ? Double.NaN : values[0].NumberValue;
            centerY = values[1] == null ? Double.NaN : values[1].NumberValue;
            centerZ = values[2] == null ? Double.NaN : values[2].NumberValue;
            positionX = values[3] == null ? Double.NaN : values[3].NumberValue;
            positionY = values[4] == null ? Double.NaN : values[4].NumberValue;
            positionZ = values[5] == null ? Double.NaN : values[5].NumberValue;

            // When IJK is present it must be a vector method value with three coordinates, taken
            // in order as i, j and k. When it is absent, all three components are NaN.
            if (values[6] != null)
            {
                var value = values[6];
                ParameterUtility.AssertParameterMethodType(value, CommandParameterType.MethodVector);
                ParameterUtility.AssertCoordinate3Vector(value);
                i = value.VectorValues[0];
                j = value.VectorValues[1];
                k = value.VectorValues[2];
            }
            else
            {
                i = Double.NaN;
                j = Double.NaN;
                k = Double.NaN;
            }

            // R is truncated to an int before testing, and the sense is inverted: R missing, 0 or
            // 0.7 gives 0 and DriveShortWay true, while R 1 or -3 gives false.
            var r = (int)(values[7] != null ? values[7].NumberValue : 0);
            driveShortWay = (r == 0) ? true : false;
        }

        public double CenterX { get { return this.centerX; } }

        public double CenterY { get { return this.centerY; } }

        public double CenterZ { get { return this.centerZ; } }

        public double PositionX { get { return this.positionX; } }

        public double PositionY { get { return this.positionY; } }

        public double PositionZ { get { return this.positionZ; } }

        public double I { get { return this.i; } }

        public double J { get { return this.j; } }

        public double K { get { return this.k; } }

        public bool DriveShortWay { get { return this.driveShortWay; } }

    }

    /// <summary>
    /// Carries a source and a destination CAA file name, both read as strings in array order.
    /// </summary>
    public class ParamCZPutCAAOnCMM : JobParameters
    {
        private string sourceCAAFilename;
        private string destinationCAAFilename;

        public ParamCZPutCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string sourceCAAFilename, string destinationCAAFilename)
        : base(tag, responseDelegate)
        {
            this.sourceCAAFilename = sourceCAAFilename;
            this.destinationCAAFilename = destinationCAAFilename;
        }

        public ParamCZPutCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
              : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.sourceCAAFilename = parameters[0].StringValue;
            this.destinationCAAFilename = parameters[1].StringValue;
        }

        public string SourceCAAFilename { get { return this.sourceCAAFilename; } }
        public string DestinationCAAFilename { get { return this.destinationCAAFilename; } }
    }

    /// <summary>
    /// Carries the eleven settings of a qualify command in properties with private setters.
    /// </summary>
    public class ParamsCZQualify : JobParameters
    {
        public ParamsCZQualify(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate,
                              string stylusForm, string methodName, string refNormalName, string measForce, int machineDynamics,
                              double apertureAngle, double axisA, double axisB, double axisC, double rotationAngle, double tiltAngle)
            : base(tag, responseDelegate)
        {
            this.MethodName = methodName;
            this.StylusForm = stylusForm;
            this.ReferenceNormalName = refNormalName;
            this.MeasForce = measForce;
            this.MachineDynamics = machineDynamics;
            this.ApertureAngle = apertureAngle;
            this.AxisA = axisA;
            this.AxisB = axisB;
            this.AxisC = axisC;
            this.RotAngleShaft = rotationAngle;
            this.TiltAngleShaft = tiltAngle;
        }

        /// <summary>
        /// Passes null for both tag and delegate to the base, so objects built this way carry
        /// neither. Otherwise it fills the same properties as the typed constructor.
        /// </summary>
        public ParamsCZQualify(string stylusForm, string methodName, string refNormalName, string measForce, int machineDynamics,
                              double apertureAngle, double axisA, double axisB, double axisC, double rotationAngle, double tiltAngle)
            : base(null, null)
        {
            this.MethodName = methodName;
            this.StylusForm = stylusForm;
            this.ReferenceNormalName = refNormalName;
            this.MeasForce = measForce;
            this.MachineDynamics = machineDynamics;
            this.ApertureAngle = apertureAngle;
            this.AxisA = axisA;
            this.AxisB = axisB;
            this.AxisC = axisC;
            this.RotAngleShaft = rotationAngle;
            this.TiltAngleShaft = tiltAngle;
        }

        public ParamsCZQualify(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Only the count is asserted here; no type assertion runs, unlike in most other
            // classes. Entries 0–3 are read through StringValue and entries 4–10 through
            // NumberValue, in the same order as the typed constructor's arguments.
            ParameterUtility.AssertExactParameterCount(parameters, 11);
            this.StylusForm = parameters[0].StringValue;
            this.MethodName = parameters[1].StringValue;
            this.ReferenceNormalName = parameters[2].StringValue;
            this.MeasForce = parameters[3].StringValue;
            // The cast truncates toward zero: 2.9 becomes 2 and -1.5 becomes -1.
            this.MachineDynamics = (int)parameters[4].NumberValue;
            this.ApertureAngle = parameters[5].NumberValue;
            this.AxisA = parameters[6].NumberValue;
            this.AxisB = parameters[7].NumberValue;
            this.AxisC = parameters[8].NumberValue;
            this.RotAngleShaft = parameters[9].NumberValue;
            this.TiltAngleShaft = parameters[10].NumberValue;
        }

        public string MethodName { get; private set; }

        public string StylusForm { get; private set; }

        public string ReferenceNormalName { get; private set; }

        public string MeasForce { get; private set; }

        public double ApertureAngle { get; private set; }

        public int MachineDynamics { get; private set; }

        public double AxisA { get; private set; }

        public double AxisB { get; private set; }

        public double AxisC { get; private set; }

        public double RotAngleShaft { get; private set; }

        public double TiltAngleShaft { get; private set; }
    }

    /// <summary>
    /// Carries an illumination set name and an illumination object name.
    /// </summary>
    public class ParamsCZQualifyIllumination : JobParameters
    {
        public ParamsCZQualifyIllumination(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string illuminationSetName,
            string illuminationObjectName)
            : base(tag, responseDelegate)
        {
            this.IlluminationObjectName = illuminationObjectName;
            this.IlluminationSetName = illuminationSetName;

        }

        public ParamsCZQualifyIllumination(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
		            : base(tag, responseDelegate)
		{
		    // Array order is set name first, then object name, which matches the typed
		    // constructor's argument order.
		    ParameterUtility.AssertExactParameterCount(parameters, 2);
		    ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
		
		    this.IlluminationSetName = parameters[0].StringValue;
			this.IlluminationObjectName = parameters[1].StringValue;
       }

		public string IlluminationObjectName { get;  private set; }
		public string IlluminationSetName { get; private set; }

	}

    /// <summary>
    /// Holds one MemName string taken either directly or from a single string entry.
    /// </summary>
    public class ParamCZReleaseLiveImage : JobParameters
    {
        private string memName;
        public ParamCZReleaseLiveImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string memName)
			: base(tag, responseDelegate)
		{
            this.memName = memName;
		}

		public ParamCZReleaseLiveImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
              : base(tag, responseDelegate)
        {
            // Exactly one string entry is expected, and it is stored unchanged.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.memName = parameters[0].StringValue;
        }

        public string MemName { get { return this.memName; } }
    }

	/// <summary>
	/// Same shape as ParamCZReleaseLiveImage: one MemName from a single string entry.
	/// </summary>
	public class ParamCZReleaseMeasImage : JobParameters
	{
		private string memName;
		public ParamCZReleaseMeasImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string memName)
			: base(tag, responseDelegate)
		{
			this.memName = memName;
		}

		public ParamCZReleaseMeasImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
			  : base(tag, responseDelegate)
		{
			ParameterUtility.AssertExactParameterCount(parameters, 1);
			ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

			this.memName = parameters[0].StringValue;
		}

		public string MemName { get { return this.memName; } }
	}

	/// <summary>
	/// Same shape again: one MemName from a single string entry.
	/// </summary>
	public class ParamCZReleaseOverviewLiveImage : JobParameters
	{
		private string memName;
		public ParamCZReleaseOverviewLiveImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string memName)
			: base(tag, responseDelegate)
		{
			this.memName = memName;
		}

		public ParamCZReleaseOverviewLiveImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
			  : base(tag, responseDelegate)
		{
			ParameterUtility.AssertExactParameterCount(parameters, 1);
			ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

			this.memName = parameters[0].StringValue;
		}

		public string MemName { get { return this.memName; } }
	}

	/// <summary>
	/// Same shape again: one MemName from a single string entry.
	/// </summary>
	public class ParamCZReleaseOverviewStillImage : JobParameters
	{
		private string memName;
		public ParamCZReleaseOverviewStillImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string memName)
			: base(tag, responseDelegate)
		{
			this.memName = memName;
		}

		public ParamCZReleaseOverviewStillImage(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
			  : base(tag, responseDelegate)
		{
			ParameterUtility.AssertExactParameterCount(parameters, 1);
			ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

			this.memName = parameters[0].StringValue;
		}

		public string MemName { get { return this.memName; } }
	}

	/// <summary>
	/// Carries the old and new CAA file names, read in that order from two string entries.
	/// </summary>
	public class ParamCZRenameCAAOnCMM : JobParameters
    {
        private string oldCAAFilename;
        private string newCAAFilename;

        public ParamCZRenameCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string oldCAAFilename, string newCAAFilename)
                    : base(tag, responseDelegate)
        {
            this.oldCAAFilename = oldCAAFilename;
            this.newCAAFilename = newCAAFilename;
        }

        public ParamCZRenameCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
              : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.oldCAAFilename = parameters[0].StringValue;
            this.newCAAFilename = parameters[1].StringValue;
        }

        public string OldCAAFilename { get { return this.oldCAAFilename; } }
        public string NewCAAFilename { get { return this.newCAAFilename; } }
    }

    /// <summary>
    /// Carries a configuration path and a force flag. In the array form Path and Force are read by
    /// name, and Force defaults to false.
    /// </summary>
    public class ParamCZImportConfig : JobParameters
    {
        private string path;
        private bool force;

        /// <summary>
        /// force is optional and defaults to false when omitted.
        /// </summary>
        public ParamCZImportConfig(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate,
                                   string path, bool force = false)
                    : base(tag, responseDelegate)
        {
            this.path = path;
            this.force = force;
        }

        public ParamCZImportConfig(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // Either one or two entries are allowed. Each must be a method form that carries a
            // value.
            ParameterUtility.AssertAlternativeParameterCount(parameters, new int[] { 1, 2 });
            ParameterUtility.AssertParameterMethodsWithValue(parameters);

            CommandParameter[] values, remainder;
            // Path is looked up by name. If no entry is named Path, path stays null, because the
            // extra entry is left in remainder and never checked.
            ParameterUtility.ExtractNamedParameters(parameters, new string[] { "Path" }, true, true, out values, out remainder);
            var pathParam = values[0];
            if (pathParam != null)
            {
                // A present Path must be a string method value before its text is taken.
                ParameterUtility.AssertParameterMethodType(pathParam, CommandParameterType.MethodString);
                this.path = pathParam.StringValue;
            }

            // Force is looked up only when two entries were given. This second call overwrites
            // values and remainder, so values[0] now refers to Force, not Path.
            if (parameters.Length == 2)
            {
                ParameterUtility.ExtractNamedParameters(parameters, new string[] { "Force" }, true, true, out values, out remainder);
                var forceParam = values[0];
                if (forceParam != null)
                {
                    ParameterUtility.AssertParameterMethodType(forceParam, CommandParameterType.MethodString);
                    // The comparison ignores case under the invariant culture: "true" and "TRUE"
                    // give true, while "1", "yes" or a missing value leave force false.
                    this.force = String.Equals(forceParam.StringValue, "True", StringComparison.InvariantCultureIgnoreCase);
                }
            }
        }

        public string Path { get { return this.path; } }

        public bool Force { get { return this.force; } }
    }
    /// <summary>
    /// Carries a matrix name, a transformation kind and six numbers stored as X0, Y0, Z0, Theta,
    /// Psi and Phi.
    /// </summary>
    public class ParamCZSaveMatrix : JobParameters
    {
        private string matrixName;
        private DMEInterface.CsyTransformation transformation;
        private double x0;
        private double y0;
        private double z0;
        private double theta;
        private double psi;
        private double phi;

        public ParamCZSaveMatrix(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate,
            string matrixName, DMEInterface.CsyTransformation transformation,
                          double x0, double y0, double z0, double theta, double psi, double phi)
                              : base(tag, responseDelegate)
        {
            this.matrixName = matrixName;
            this.transformation = transformation;
            this.x0 = x0;
            this.y0 = y0;
            this.z0 = z0;
            this.theta = theta;
            this.psi = psi;
            this.phi = phi;
        }

        public ParamCZSaveMatrix(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 8);
            // The types are checked position by position: a string name, a symbol, then six
            // numerical values.
            ParameterUtility.AssertMixedParameterTypes(parameters, new CommandParameterType[] {
                CommandParameterType.String, CommandParameterType.Symbol
                ,CommandParameterType.Numerical,CommandParameterType.Numerical,CommandParameterType.Numerical
                ,CommandParameterType.Numerical,CommandParameterType.Numerical,CommandParameterType.Numerical});

            this.matrixName = parameters[0].StringValue;
            // The symbol text is checked against CsyTransformation by AssertEnumSymbolCorrectness,
            // and the value it returns is cast to that enum type.
            this.transformation = (DMEInterface.CsyTransformation)ParameterUtility.AssertEnumSymbolCorrectness(parameters[1].StringValue, typeof(DMEInterface.CsyTransformation));
            // Entries 2–7 go, in order, to X0, Y0, Z0, Theta, Psi and Phi.
            this.x0 = parameters[2].NumberValue;
            this.y0 = parameters[3].NumberValue;
            this.z0 = parameters[4].NumberValue;
            this.theta = parameters[5].NumberValue;
            this.psi = parameters[6].NumberValue;
            this.phi = parameters[7].NumberValue;
        }

        public string MatrixName { get { return this.matrixName; } }
        public DMEInterface.CsyTransformation Transformation { get { return this.transformation; } }
        public double X0 { get { return this.x0; } }
        public double Y0 { get { return this.y0; } }
        public double Z0 { get { return this.z0; } }
        public double Theta { get { return this.theta; } }
        public double Psi { get { return this.psi; } }
        public double Phi { get { return this.phi; } }
    }

    /// <summary>
    /// Carries an x, y, z tool offset.
    /// </summary>
    public class ParamCZSetActualToolOffset : JobParameters
    {
        private double x;
        private double y;
        private double z;

        public ParamCZSetActualToolOffset(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, double x, double y, double z)
            : base(tag, responseDelegate)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public ParamCZSetActualToolOffset(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
        : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 3);
            // The fields are assigned only inside this length test. With any other length they
            // keep their default value of 0.
            if (parameters.Length == 3)
            {
                ParameterUtility.AssertMixedParameterTypes(parameters, new CommandParameterType[] {
                    CommandParameterType.Numerical,CommandParameterType.Numerical,CommandParameterType.Numerical});

                this.x = parameters[0].NumberValue;
                this.y = parameters[1].NumberValue;
                this.z = parameters[2].NumberValue;
            }
        }

        public double X { get { return this.x; } }
        public double Y { get { return this.y; } }
        public double Z { get { return this.z; } }
    }

    /// <summary>
    /// Parameters for setting a named CAA's status. They follow the same shape and flag rule as
    /// ParamCZLoadCAAOnCMM.
    /// </summary>
    public class ParamCZSetCAAOnCMM : JobParameters
    {
        private string caaName;
        private bool caaStatus;

        public ParamCZSetCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, string caaName, bool caaStatus)
        : base(tag, responseDelegate)
        {
            this.caaName = caaName;
            this.caaStatus = caaStatus;
        }

        public ParamCZSetCAAOnCMM(DMEInterface.JobTag tag, DMEInterface.ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.caaName = parameters[0].StringValue;
            // As in ParamCZLoadCAAOnCMM, only the exact text "1" gives true; any other string,
            // including "true", gives false.
            this.caaStatus = (parameters[1].StringValue == "1") ? true : false;
        }

        public string CAAName { get { return this.caaName; } }

        public bool CAAStatus { get { return this.caaStatus; } }
    }
}
