using System;
using System.Collections.Generic;

using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

using Vector = Zenlelio.WELVIREL.Math.Vector;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{

    /// <summary>
    /// Default exception thrown if checks fail prior calibration
    /// </summary>
    public class CalibrationException_CheckPreconditions : CalibrationException
    {
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_CheckPreconditions"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        public CalibrationException_CheckPreconditions(string message)
            : base(PredefinedError.UnspecifiedErrorInCalibration, message)
        {
        }
        
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_CheckPreconditions"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        /// <param name="innerException">original exception being wrapped</param>
        public CalibrationException_CheckPreconditions(string message, Exception innerException)
            : base(PredefinedError.UnspecifiedErrorInCalibration, message, innerException)
        {
        }

        /// <summary>
        /// returns always <see cref="CalibrationExceptionType.CheckPreconditions"/>
        /// </summary>
        public override CalibrationExceptionType Type()
        {
            // Every calibration exception type returns a fixed type value. Callers switch on that
            // value rather than on the class.
            return CalibrationExceptionType.CheckPreconditions;
        }
    }

    /// <summary>
    /// Exception thrown if reference data is corrupt
    /// </summary>
    public class CalibrationException_InitialDataIsCorrupt : CalibrationException
    {
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_InitialDataIsCorrupt"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        public CalibrationException_InitialDataIsCorrupt(string message)
            : base(PredefinedError.UnspecifiedErrorInCalibration, message)
        {
        }
        
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_InitialDataIsCorrupt"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        /// <param name="innerException">original exception being wrapped</param>
        public CalibrationException_InitialDataIsCorrupt(string message, Exception innerException)
            : base(PredefinedError.UnspecifiedErrorInCalibration, message, innerException)
        {
        }

        /// <summary>
        /// returns always <see cref="CalibrationExceptionType.InitialDataCheck"/>
        /// </summary>
        public override CalibrationExceptionType Type()
        {
            return CalibrationExceptionType.InitialDataCheck;
        }
    }

    /// <summary>
    /// Exception thrown if no DPP camera is available for calibration
    /// </summary>
    public class CalibrationException_NoDPPCamera : CalibrationException
    {
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_NoDPPCamera"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        public CalibrationException_NoDPPCamera(string message)
            : base(PredefinedError.NoDppCamera, message)
        {
        }
        
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_NoDPPCamera"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        /// <param name="innerException">original exception being wrapped</param>
        public CalibrationException_NoDPPCamera(string message, Exception innerException)
            : base(PredefinedError.NoDppCamera, message, innerException)
        {
        }

        /// <summary>
        /// returns always <see cref="CalibrationExceptionType.NoDPPCamera"/>
        /// </summary>
        public override CalibrationExceptionType Type()
        {
            return CalibrationExceptionType.NoDPPCamera;
        }
    }

    /// <summary>
    /// Exception thrown if preparing the calibration failed
    /// </summary>
    public class CalibrationException_PreparingFailed : CalibrationException
    {
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_PreparingFailed"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        public CalibrationException_PreparingFailed(string message)
            : base(PredefinedError.UnspecifiedErrorInCalibration, message)
        {
        }
        
        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_PreparingFailed"/>
        /// </summary>
        /// <param name="message">error message describing the problem</param>
        /// <param name="innerException">original exception being wrapped</param>
        public CalibrationException_PreparingFailed(string message, Exception innerException)
            : base(PredefinedError.UnspecifiedErrorInCalibration, message, innerException)
        {
        }

        /// <summary>
        /// returns an error code indicating the preparing failed exception
        /// </summary>
        public override CalibrationExceptionType Type()
        {
            // This uses the same unspecified calibration error code as the precondition and
            // corrupt-data exceptions, so only Type() tells them apart.
            return CalibrationExceptionType.PreparingFailed;
        }
    }

    /// <summary>
    /// Base exception carrying a public error code.
    /// </summary>
    public class ServerBaseException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerBaseException"/> class.
        /// </summary>
        /// <param name="publicErrorCode">Public error code to set</param>
        /// <param name="message">Error message.</param>
        public ServerBaseException( PredefinedError publicErrorCode, string message )
            : base( message )
        {
            this.PublicErrorCode = publicErrorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerBaseException"/> class.
        /// </summary>
        /// <param name="publicErrorCode">Public error code to set</param>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception used to wrap some other exception.</param>
        public ServerBaseException( PredefinedError publicErrorCode, string message, Exception innerException )
            : base( message, innerException )
        {
            this.PublicErrorCode = publicErrorCode;
        }

        /// <summary>
        /// UI message to use in dialog box when exception is thrown.
        /// </summary>
        public virtual string UiMessage
        {
            // Virtual, so a subclass can override it. LimitsReachedException, for example,
            // replaces it with a fixed key.
            get;
            set;
        }

        /// <summary>
        /// Public error code to use in CommunicationResult object.
        /// </summary>
        public PredefinedError PublicErrorCode
        {
            get;
            // The public error code is fixed by the constructor, and each subclass passes its own
            // code.
            private set;
        }
    }

    /// <summary>
    /// An exception indicating a limits reached while trying to move the machine.
    /// </summary>
    public class LimitsReachedException : ServerBaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LimitsReachedException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public LimitsReachedException( string message )
            : base( PredefinedError.MachineCoordinateLimitReached, message )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitsReachedException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception used to wrap some other exception.</param>
        public LimitsReachedException( string message, Exception innerException )
            : base( PredefinedError.MachineCoordinateLimitReached, message, innerException )
        {
        }

        /// <summary>
        /// UI message to use in dialog box when exception is thrown.
        /// </summary>
        public override string UiMessage
        {
            get
            {
                // The message is a fixed key, the same for every instance. Setting it has no
                // effect.
                return "_Machine_Limits_Exceeded_Please_Check_Coordinates";
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Exception for no connection.
    /// </summary>
    public class NoCMMConnectionException : ServerBaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoCMMConnectionException"/> class.
        /// </summary>
        public NoCMMConnectionException()
            : base( PredefinedError.NotInitialized, string.Empty )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoCMMConnectionException"/> class.
        /// </summary>
        /// <param name="message">Message indicationg a comsumer that something is not initialized.</param>
        public NoCMMConnectionException( string message )
            : base( PredefinedError.NotInitialized, message )
        {
        }
    }

    /// <summary>
    /// Exceptions will be raised, if probing directions are not direct and not normalized
    /// </summary>
    public class NotAMainprobeDirectionException : CalibrationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotAMainprobeDirectionException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public NotAMainprobeDirectionException( string message )
            : base( PredefinedError.InputParameterError, message )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotAMainprobeDirectionException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception used to wrap some other exception.</param>
        public NotAMainprobeDirectionException( string message, Exception innerException )
            : base( PredefinedError.InputParameterError, message, innerException )
        {
        }

        /// <summary>
        /// Returns an error code indicating the NotAMainProbeDirection exception for calling application.
        /// </summary>
        public override CalibrationExceptionType Type()
        {
            // Invalid probe directions are reported with the input parameter error code, not a
            // calibration one.
            return CalibrationExceptionType.NotAMainProbeDirection;
        }
    }

    /// <summary>
    /// An exception indicating a Calculation Error while calculating a Way during Scanning.
    /// </summary>
    public class ScanningWayCalculationException : ServerBaseException
    {
        private bool _ReportError;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanningWayCalculationException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public ScanningWayCalculationException( string message )
            : base( PredefinedError.ScanningWayCalculationError, message )
        {
            // Without an explicit flag the error is always reported to the user.
            this._ReportError = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanningWayCalculationException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="reportError"> true if this error contains prominent information and must be shown to the user,
        ///                            false if the error is an expected behaviour and can be ignored </param>
        public ScanningWayCalculationException( string message, bool reportError )
            : base( PredefinedError.ScanningWayCalculationError, message )
        {
            // Pass false only for expected failures that the caller may ignore silently.
            this._ReportError = reportError;
        }

        /// <summary>
        /// true if this error contains prominent information and must be shown to the user,
        /// false if the error is an expected behaviour and can be ignored
        /// </summary>
        public bool ReportError
        {
            get
            {
                return this._ReportError;
            }
        }
    }

    /// <summary>
    /// Exceptions will be raised, if there the calibration of SphereCenter and ProbeShaftDirection not been done before
    /// </summary>
    public class SphereAndProbeShaftDirectionNoCalibrationException : ServerBaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SphereAndProbeShaftDirectionNoCalibrationException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public SphereAndProbeShaftDirectionNoCalibrationException( string message )
            : base( PredefinedError.ProbeAndSphereCalibrationVectorNull, message )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SphereAndProbeShaftDirectionNoCalibrationException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception used to wrap some other exception.</param>
        public SphereAndProbeShaftDirectionNoCalibrationException( string message, Exception innerException )
            : base( PredefinedError.ProbeAndSphereCalibrationVectorNull, message, innerException )
        {
        }
    }

    /// <summary>
    /// Exceptions thrown by calls to ICalibration interface,
    /// will mostly be of this type (thrown if checks fail prior collecting points)
    /// </summary>
    public class CalibrationException_CheckPreconditionsForCollecting : CalibrationException
    {
        private string _Caption;

        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_CheckPreconditionsForCollecting"/>
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="caption">caption to be used on the messagebox.</param>
        public CalibrationException_CheckPreconditionsForCollecting( string message, string caption )
            : base( PredefinedError.UnspecifiedErrorInCalibration, message )
        {
            // The caption is used as the message box title for this error, and it can only be set
            // through the constructor.
            _Caption = caption;
        }

        /// <summary>
        /// initializes a new instance of <see cref="CalibrationException_CheckPreconditionsForCollecting"/>
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="caption">caption to be used on the messagebox.</param>
        /// <param name="innerException">original exception being wrapped</param>
        public CalibrationException_CheckPreconditionsForCollecting( string message, string caption, Exception innerException )
            : base( PredefinedError.UnspecifiedErrorInCalibration, message, innerException )
        {
            _Caption = caption;
        }

        /// <summary>
        /// returns always <see cref="CalibrationExceptionType.CheckPreconditionsForCollectingPoints"/>
        /// </summary>
        public override CalibrationExceptionType Type()
        {
            return CalibrationExceptionType.CheckPreconditionsForCollectingPoints;
        }

        /// <summary>
        /// Property Caption
        /// </summary>
        public string Caption
        {
            get
            {
                return _Caption;
            }
        }
    }

    /// <summary>
    /// An angle combination may either have both A and B angles specified (normal case for a rotary swivel),
    /// or only one angle A, if the device is not rotary but rather works as a scale (B axis is not existant).
    /// </summary>
    public class AngleCombination
    {
        private AngleCombinationKind kind;

        private Angles[] angles;

        // The selected index, -1 if nothing is selected.
        private int valueIndex;

        private int position;

        private bool manualMode;

        private bool reQualify;

        /// <summary>
        /// Creates a mandatory or optional combination of the given angles.
        /// </summary>
        public AngleCombination( bool mandatory, params Angles[] angles )
        {
            this.kind = mandatory ? AngleCombinationKind.Mandatory : AngleCombinationKind.Optional;
            // The params array is stored as given, not copied, so a caller that passes its own
            // array and changes it later also changes this combination.
            this.angles = angles;

            // A new mandatory or optional combination starts unselected and without a position.
            // The caller picks the pair later through ValueIndex.
            valueIndex = -1;
            position = -1;
            manualMode = false;
            // Only mandatory combinations start out flagged for requalification.
            reQualify = mandatory;
        }

        /// <summary>
        /// Lets XmlSerializer build a combination when reading a pool; the read fills every field.
        /// </summary>
        internal AngleCombination()
        {
        }

        /// <summary>
        /// Creates a user defined combination holding a single, selected pair of angles.
        /// </summary>
        public AngleCombination( double a, double b )
        {
            kind = AngleCombinationKind.UserDefined;
            angles = new Angles[] { new Angles( a, b ) };
            // A user defined combination holds exactly one pair and is selected from the start.
            // That puts it in SelectedCombinations at once.
            valueIndex = 0;
            position = -1;
            manualMode = false;
            reQualify = false;
        }

        /// <summary>
        /// Mandatory, optional or user defined; written with the pool so that reading it back keeps it.
        /// </summary>
        public AngleCombinationKind Kind
        {
            get
            {
                return kind;
            }

            set
            {
                kind = value;
            }
        }

        /// <summary>
        /// Index of the selected angles, -1 if none is selected
        /// </summary>
        public int ValueIndex
        {
            get
            {
                return valueIndex;
            }

            set
            {
                valueIndex = value;
            }
        }

        /// <summary>
        /// Position Value
        /// </summary>
        public int Position
        {
            get
            {
                return position;
            }

            set
            {
                position = value;
            }
        }

        /// <summary>
        /// Indicating mode if manual or not
        /// </summary>
        public bool ManualMode
        {
            get
            {
                return manualMode;
            }

            set
            {
                manualMode = value;
            }
        }

        /// <summary>
        /// Indicates whether the combination has to be requalified
        /// </summary>
        public bool ReQualify
        {
            get
            {
                return reQualify;
            }

            set
            {
                reQualify = value;
            }
        }

        /// <summary>
        /// Command Angles value
        /// </summary>
        public Angles[] Angles
        {
            get
            {
                return angles;
            }

            set
            {
                angles = value;
            }
        }

        /// <summary>
        /// AngleA Information
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double AxisA
        {
            get
            {
                // valueIndex must point into angles. While nothing is selected it is -1, so
                // reading or writing AxisA or AxisB throws IndexOutOfRangeException.
                return angles[valueIndex].A;
            }

            set
            {
                angles[valueIndex].A = value;
            }
        }

        /// <summary>
        /// AngleB information
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double AxisB
        {
            get
            {
                return angles[valueIndex].B;
            }

            set
            {
                angles[valueIndex].B = value;
            }
        }

        /// <summary>
        /// Number of angle pairs in the combination
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Count
        {
            get
            {
                return angles.Length;
            }
        }

        /// <summary>
        /// Indicates a mandatory combination
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsMandatory
        {
            get
            {
                return this.kind == AngleCombinationKind.Mandatory;
            }
        }

        /// <summary>
        /// Indicates an optional combination
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsOptional
        {
            get
            {
                return this.kind == AngleCombinationKind.Optional;
            }
        }

        /// <summary>
        /// Indicates a combination defined by the user
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsUserDefined
        {
            get
            {
                return this.kind == AngleCombinationKind.UserDefined;
            }
        }

        /// <summary>
        /// checking combination defined it, or it is free to pick another combination. if true, combination already chosen
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsSelected
        {
            get
            {
                // Selection depends only on ValueIndex being 0 or more. The index is not checked
                // against Count.
                return valueIndex >= 0;
            }
        }

        /// <summary>
        /// Returning the angle values
        /// </summary>
        public override string ToString()
        {
            // The text shows only the first pair, whatever is selected. An empty angles array
            // makes this throw.
            return angles[0].ToString();
        }
    }

    /// <summary>
    /// Provides a pool for storing AngleCombination(s).
    /// </summary>
    public class AngleCombinationDataPool
    {
        // Holds AngleCombination(s).
        private List<AngleCombination> poolRows = new List<AngleCombination>();

        // Object name
        private string name = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AngleCombinationDataPool"/> class.
        /// </summary>
        internal AngleCombinationDataPool()
        {
        }

        /// <summary>
        /// Gets or sets the pool rows.
        /// </summary>
        public AngleCombination[] AngleCombinations
        {
            get
            {
                // Each read returns a new array, so adding to or replacing elements of the result
                // does not change the pool. The AngleCombination objects themselves are shared.
                return this.poolRows.ToArray();
            }

            set
            {
                // The setter copies the given rows into a new list, which XmlSerializer uses to
                // fill the pool when reading. A null value makes the List constructor throw.
                this.poolRows = new List<AngleCombination>( value );
            }
        }

        /// <summary>
        /// Gets or sets the name of the instance.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Inits the default angle combinations.
        /// </summary>
        internal void InitDefaultAngleCombinations()
        {
            // Reinitializing discards every row, including user defined and selected ones, and
            // renames the pool to "Default".
            poolRows.Clear();
            name = "Default";

            // Each mandatory pair of positions is 180 degrees apart on A. For example, 0 and 180,
            // and 90 and -90.
            this.AddMandatoryAngleCombination(
                new Angles( 0.0, 0.0 ),
                new Angles( 180.0, 0.0 ) );

            this.AddMandatoryAngleCombination(
                new Angles( 90.0, 0.0 ),
                new Angles( -90.0, 0.0 ) );

            this.AddMandatoryAngleCombination(
                new Angles( 90.0, 90.0 ),
                new Angles( -90.0, -90.0 ) );

            this.AddMandatoryAngleCombination(
                new Angles( 180.0, -90.0 ),
                new Angles( 0.0, 90.0 ) );

            // The optional combinations each hold four pairs, mirrored by sign. For example, (90,
            // 45) is paired with (-90, -45), and (45, 90) with (-45, -90).
            this.AddOptionalAngleCombination(
                new Angles( 90.0, 45.0 ),
                new Angles( -90.0, -45.0 ),
                new Angles( 45.0, 90.0 ),
                new Angles( -45.0, -90.0 ) );

            this.AddOptionalAngleCombination(
                new Angles( 90.0, 20.0 ),
                new Angles( -90.0, 20.0 ),
                new Angles( -20.0, 90.0 ),
                new Angles( 20.0, -90.0 ) );

            this.AddOptionalAngleCombination(
                new Angles( 90.0, 60.0 ),
                new Angles( -90.0, -60.0 ),
                new Angles( 60.0, 90.0 ),
                new Angles( -60.0, -90.0 ) );

            this.AddOptionalAngleCombination(
                new Angles( 90.0, 30.0 ),
                new Angles( -90.0, -30.0 ),
                new Angles( 30.0, 90.0 ),
                new Angles( -30.0, -90.0 ) );
        }

        /// <summary>
        /// Adds the mandatory angle combination.
        /// </summary>
        public AngleCombination AddMandatoryAngleCombination(params Angles[] angles)
        {
            AngleCombination combination = new AngleCombination(true, angles);
            poolRows.Add(combination);

            return combination;
        }

        /// <summary>
        /// Adds the optional angle combination.
        /// </summary>
        /// <param name="angles">The angles.</param>
        public AngleCombination AddOptionalAngleCombination(params Angles[] angles)
        {
            AngleCombination combination = new AngleCombination(false, angles);
            poolRows.Add(combination);

            return combination;
        }

        /// <summary>
        /// Adds the user defined angle combination
        /// </summary>
        public AngleCombination AddUserDefinedAngleCombination(double a, double b)
        {
            AngleCombination combination = new AngleCombination(a, b);
            poolRows.Add(combination);

            return combination;
        }

        /// <summary>
        /// Mandatory Angle Combination
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public AngleCombination[] MandatoryCombinations
        {
            get
            {
                List<AngleCombination> mandatories = new List<AngleCombination>();

                foreach ( AngleCombination current in poolRows )
                {
                    if ( current.IsMandatory )
                    {
                        mandatories.Add(current);
                    }
                }

                return mandatories.ToArray();
            }
        }

        /// <summary>
        /// Selected Angle Combination
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public AngleCombination[] SelectedCombinations
        {
            get
            {
                List<AngleCombination> selections = new List<AngleCombination>();

                foreach ( AngleCombination current in poolRows )
                {
                    if ( current.IsSelected )
                    {
                        selections.Add(current);
                    }
                }

                // Selected combinations are returned in ascending Position order, not pool order.
                // Combinations still at the default Position of -1 sort before all placed ones.
                // List.Sort is not stable, so combinations with equal positions may come out in
                // any order.
                selections.Sort(delegate( AngleCombination x, AngleCombination y )
                {
                    return x.Position.CompareTo( y.Position );
                });

                return selections.ToArray();
            }
        }

        /// <summary>
        /// Not - Selected Combination
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public AngleCombination[] FreeCombinations
        {
            get
            {
                List<AngleCombination> freelist = new List<AngleCombination>();

                foreach ( AngleCombination current in poolRows )
                {
                    if ( !current.IsSelected )
                    {
                        freelist.Add(current);
                    }
                }

                return freelist.ToArray();
            }
        }

        /// <summary>
        /// Unselection Combination
        /// </summary>
        public void UnselectCombination( AngleCombination angleCombination )
        {
            // A user defined combination exists only while it is selected, so unselecting it
            // removes it from the pool. Mandatory and optional ones stay in the pool and only lose
            // their index. Position and ReQualify are left as they are.
            if ( angleCombination.IsUserDefined )
            {
                poolRows.Remove(angleCombination);
            }
            else
            {
                angleCombination.ValueIndex = -1;
            }
        }



        /// <summary>
        /// Returns a default valid model.
        /// </summary>
        /// <returns>valid calibration model.</returns>
        public static AngleCombinationDataPool CreateDefault()
        {
            AngleCombinationDataPool pool;

            pool = new AngleCombinationDataPool();
            pool.InitDefaultAngleCombinations();

            return pool;
        }

        /// <summary>
        /// Gets the instance from the specified stream.
        /// </summary>
        public static AngleCombinationDataPool FromStream( System.IO.Stream stream )
        {
            System.Xml.Serialization.XmlSerializer serializer;

            // XmlSerializer creates each AngleCombination through its internal parameterless
            // constructor.
            serializer = new System.Xml.Serialization.XmlSerializer( typeof( AngleCombinationDataPool ) );

            // XmlSerializer builds the pool through the internal parameterless constructor and
            // then sets the public read/write properties. Properties marked XmlIgnore, such as the
            // derived lists, are not restored.
            return (AngleCombinationDataPool)serializer.Deserialize( stream );
        }

        /// <summary>
        /// Serializes the instance to the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void ToStream( System.IO.Stream stream )
        {
            System.Xml.Serialization.XmlSerializer serializer;

            serializer = new System.Xml.Serialization.XmlSerializer( typeof( AngleCombinationDataPool ) );
            // Only public read/write members are written: rows, name, and each combination's
            // Kind, ValueIndex, Position, ManualMode, ReQualify and Angles.
            serializer.Serialize( stream, this );
        }
    }

    /// <summary>
    /// Pair of angles
    /// </summary>
    public class Angles
    {
        private double a, b;

        /// <summary>
        /// Initializes a pair of angles
        /// </summary>
        /// <param name="a">Angle A</param>
        /// <param name="b">Angle B</param>
        public Angles( double a, double b )
        {
            this.a = a;
            this.b = b;
        }

        /// <summary>
        /// Initializes a pair of angles
        /// </summary>
        public Angles()
        {
        }

        /// <summary>
        /// Angle A
        /// </summary>
        public double A
        {
            get
            {
                return a;
            }

            set
            {
                a = value;
            }
        }

        /// <summary>
        /// Angle B
        /// </summary>
        public double B
        {
            get
            {
                return b;
            }

            set
            {
                b = value;
            }
        }

        /// <summary>
        /// Returns Angle information as string
        /// </summary>
        public override string ToString()
        {
            return string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0} / {1}", a, b );
        }
    }

    /// <summary>
    /// Default AOI values, marking areas available for calibration
    /// </summary>
    public class AOIMetric
    {
        private double _Left;
        private double _Right;
        private double _Top;
        private double _Bottom;

        /// <summary>
        /// Initializes the AOI with its limits
        /// </summary>
        public AOIMetric()
        {
            // By default the area spans the full limits. Left and right run from -24.5 to 23.2,
            // and top and bottom from -35.2 to 70.8.
            Left = LeftRightMin;
            Right = LeftRightMax;
            Top = TopBottomMin;
            Bottom = TopBottomMax;
        }

        /// <summary>
        /// Initializes the AOI with the given borders
        /// </summary>
        public AOIMetric(double top, double left, double right, double bottom)
        {
            // The parameter order is top, left, right, bottom, which is not the order of the
            // assignments. None of the values is checked against the limits or against each other.
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        /// <summary>
        /// AOI Left
        /// </summary>
        public double Left
        {
            get { return _Left; }
            set { _Left = value; }
        }

        /// <summary>
        /// AOI Right
        /// </summary>
        public double Right
        {
            get { return _Right; }
            set { _Right = value; }
        }

        /// <summary>
        /// AOI Top
        /// </summary>
        public double Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        /// <summary>
        /// AOI Bottom
        /// </summary>
        public double Bottom
        {
            get { return _Bottom; }
            set { _Bottom = value; }
        }

        /// <summary>
        /// AOI Bottom and Top Maximum values
        /// </summary>
        public double TopBottomMax
        {
            // The limits are fixed constants. They are not stored in the instance and cannot be
            // changed.
            get { return 70.8; }
        }

        /// <summary>
        /// AOI Bottom and Top Minimum values
        /// </summary>
        public double TopBottomMin
        {
            get { return -35.2; }
        }

        /// <summary>
        /// AOI Left and Right Maximum values
        /// </summary>
        public double LeftRightMax
        {
            get { return 23.2; }
        }

        /// <summary>
        /// AOI Left and Right Minimum values
        /// </summary>
        public double LeftRightMin
        {
            get { return -24.5; }
        }
    }

    /// <summary>
    /// Class, describes the position and description of camera detect locations
    /// </summary>
    public class DetectLocationDescription
    {
        private string _Location;
        private System.Drawing.SizeF _RelativePosition;
        private System.Drawing.PointF _Position;
        private double _Radius;

        /// <summary>
        /// Detect Location Description
        /// </summary>
        public DetectLocationDescription()
        {
        }

        /// <summary>
        /// Size of relative position
        /// </summary>
        public System.Drawing.SizeF RelativePosition
        {
            get { return _RelativePosition; }
            set { _RelativePosition = value; }
        }

        /// <summary>
        /// Location Description
        /// </summary>
        public string LocationDescription
        {
            get { return _Location; }
            set { _Location = value; }
        }

        /// <summary>
        /// Radius of detect location
        /// </summary>
        public double Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        /// <summary>
        /// Position of detect location
        /// </summary>
        public System.Drawing.PointF Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
    }

    /// <summary>
    /// Exposure argument
    /// </summary>
    public class ExposureEventArgs: EventArgs
    {
        private int exposure;
        
        /// <summary>
        /// Exposure Argument
        /// </summary>
        public ExposureEventArgs(int exposure)
        {
            this.exposure = exposure;
        }

        /// <summary>
        /// Integer value of exposure
        /// </summary>
        public int Exposure
        {
            get
            {
                return exposure;
            }
        }
    }

    /// <summary>
    /// Panel position argument
    /// </summary>
    public class PanelPositionEventArgs : EventArgs
    {
        private Vector cmmPosition;
        private Vector dmePosition;
        
        /// <summary>
        /// Panel position Argument
        /// </summary>
        public PanelPositionEventArgs(Vector cmmPosition, Vector dmePosition)
        {
            this.cmmPosition = cmmPosition;
            this.dmePosition = dmePosition;
        }

        /// <summary>
        /// Vector of CMM position
        /// </summary>
        public Vector CMMPosition
        {
            get
            {
                return cmmPosition;
            }
        }

        /// <summary>
        /// Vector of DME position
        /// </summary>
        public Vector DMEPosition
        {
            get
            {
                return dmePosition;
            }
        }
    }

    /// <summary>
    /// Input parameter class for CallbackDialog.GetButtonClick().
    /// </summary>
    public class GetButtonClickParamsCustomText
    {
        /// <summary>
        /// Caption/Message box title.
        /// </summary>
        public readonly string Caption;

        /// <summary>
        /// Custom text message.
        /// </summary>
        public readonly string CustomText;

        /// <summary>
        /// Buttons constructor.
        /// </summary>
        /// <param name="caption">The window title.</param>
        /// <param name="customText">Custom text message.</param>
        /// <param name="buttons">The set of buttons.</param>
        public GetButtonClickParamsCustomText(string caption, string customText, GetButtonClickButtons buttons)
        {
            this.Caption = caption;
            this.CustomText = customText;
            // All three dialog parameters are readonly and are fixed once the constructor has run.
            this.Buttons = buttons;
        }

        /// <summary>
        /// The set of buttons.
        /// </summary>
        public readonly GetButtonClickButtons Buttons;
    }

    /// <summary>
    /// Temperature dialog messages
    /// </summary>
    public class GetButtonClickParamsCustomTextAndTemperature : GetButtonClickParamsCustomText
    {
        /// <summary>
        /// NaN marks a temperature that has not been reported yet. Compare it with double.IsNaN,
        /// because NaN == NaN is false.
        /// </summary>
        private double temperature = double.NaN;

        /// <summary>
        /// Buttons constructor.
        /// </summary>
        /// <param name="caption">The window title.</param>
        /// <param name="customText">Custom text message.</param>
        /// <param name="buttons">The set of buttons.</param>
        public GetButtonClickParamsCustomTextAndTemperature(string caption, string customText, GetButtonClickButtons buttons)
            : base(caption, customText, buttons)
        {
        }

        /// <summary>
        /// Current temperature.
        /// </summary>
        public double Temperature
        {
            get
            {
                // The lock makes each single read or write of the temperature atomic with respect
                // to the other. The double value is written by one thread while the dialog reads
                // it from another. The lock is on the instance itself, so outside code that locks
                // the same object shares this lock.
                lock (this)
                {
                    return temperature;
                }
            }
            set
            {
                lock (this)
                {
                    temperature = value;
                }
            }
        }
    }

    /// <summary>
    /// parameter for endlage warning
    /// </summary>
    public class GetButtonClickParamsEndlageWarning
    {
        /// <summary>
        /// Angle of axis A
        /// </summary>
        public double AxisA;

        /// <summary>
        /// Angle of axis B
        /// </summary>
        public double AxisB;

        /// <summary>
        /// Name of the coordinate
        /// </summary>
        public string CoordinateName;
    }

    /// <summary>
    /// Description of axis parameter minimum and maximum
    /// </summary>
    public class InternalAxisParameterMinMaxValue
    {
        private double _Min;
        private double _Max;

        /// <summary>
        /// Axis parameter minimum and maximum
        /// </summary>
        public InternalAxisParameterMinMaxValue(double min, double max)
        {
            _Min = min;
            _Max = max;
        }

        /// <summary>
        /// minimum
        /// </summary>
        public double Min
        {
            get { return _Min; }
        }

        /// <summary>
        /// maximum
        /// </summary>
        public double Max
        {
            get { return _Max; }
        }

        /// <summary>
        /// zero parameter
        /// </summary>
        public static InternalAxisParameterMinMaxValue Zeros()
        {
            // Min and max have no setters, so this zero range cannot be changed after creation.
            return new InternalAxisParameterMinMaxValue(0.0, 0.0);
        }
    }

    /// <summary>
    /// Description of axis parameters
    /// </summary>
    public class InternalAxisParameter
    {
        private InternalAxisParameterMinMaxValue _Speed;
        private InternalAxisParameterMinMaxValue _Acceleration; 
        
        /// <summary>
        /// Axix parameters
        /// </summary>
        public InternalAxisParameter(InternalAxisParameterMinMaxValue speed, InternalAxisParameterMinMaxValue acceleration)
        {
            _Speed = speed;
            _Acceleration = acceleration;
        }

        /// <summary>
        /// Axis parameter on speed, maximum accel
        /// </summary>
        public InternalAxisParameter(double maxSpeed, double maxAcceleration)
        {
            // This overload fixes both minimums at 0. For example, (500, 2000) gives a speed range
            // of 0..500 and an acceleration range of 0..2000.
            _Speed = new InternalAxisParameterMinMaxValue(0.0, maxSpeed);
            _Acceleration = new InternalAxisParameterMinMaxValue(0.0, maxAcceleration);
        }
        
        /// <summary>
        /// Axis parameters on speed and acceleration
        /// </summary>
        public InternalAxisParameter(double minSpeed, double maxSpeed, double minAcceleration, double maxAcceleration)
        {
            _Speed = new InternalAxisParameterMinMaxValue(minSpeed, maxSpeed);
            _Acceleration = new InternalAxisParameterMinMaxValue(minAcceleration, maxAcceleration);
        }

        /// <summary>
        /// Speed axix
        /// </summary>
        public InternalAxisParameterMinMaxValue Speed
        {
            get { return _Speed; }
        }

        /// <summary>
        /// Acceleration limits
        /// </summary>
        public InternalAxisParameterMinMaxValue Acceleration
        {
            get { return _Acceleration; }
        }
    }

    /// <summary>
    /// InternalScanPars description
    /// </summary>
    public class InternalScanPars
    {
        private System.Collections.Hashtable _Parameters;

        /// <summary>
        /// initialize internal scan parameters and assoc
        /// </summary>
        public InternalScanPars()
        {
            _Parameters = new System.Collections.Hashtable();
        }

        /// <summary>
        /// Axis X
        /// </summary>
        public InternalAxisParameter X
        {
            get 
            {
                if (_Parameters.ContainsKey(InternalAxisName.X))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.X];
                }
                // An axis that was never set reads as zero minimum and maximum speed and
                // acceleration, not null. Each read creates a new instance, so changes made to
                // this returned object are not stored.
                return Zeros();
            }
            set 
            {
                // A null value is ignored, and the getter then keeps returning the all-zero
                // default. Hashtable.Add throws ArgumentException when the key is already present,
                // so each axis can be set only once per instance, and setting it again fails
                // instead of overwriting.
                if (value != null)
                    _Parameters.Add(InternalAxisName.X, value);
            }
        }

        /// <summary>
        /// Axis Y
        /// </summary>
        public InternalAxisParameter Y
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.Y))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.Y];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.Y, value);
            }
        }

        /// <summary>
        /// Axis Z
        /// </summary>
        public InternalAxisParameter Z
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.Z))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.Z];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.Z, value);
            }
        }

        /// <summary>
        /// Axis XYZ
        /// </summary>
        public InternalAxisParameter XYZ
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.XYZ))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.XYZ];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.XYZ, value);
            }
        }

        /// <summary>
        /// Axis A
        /// </summary>
        public InternalAxisParameter A
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.A))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.A];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.A, value);
            }
        }

        /// <summary>
        /// Axis B
        /// </summary>
        public InternalAxisParameter B
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.B))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.B];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.B, value);
            }
        }

        /// <summary>
        /// Axis C
        /// </summary>
        public InternalAxisParameter C
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.C))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.C];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.C, value);
            }
        }

        /// <summary>
        /// Axis R
        /// </summary>
        public InternalAxisParameter R
        {
            get
            {
                if (_Parameters.ContainsKey(InternalAxisName.R))
                {
                    return (InternalAxisParameter)_Parameters[InternalAxisName.R];
                }
                return Zeros();
            }
            set
            {
                if (value != null)
                    _Parameters.Add(InternalAxisName.R, value);
            }
        }
        
        /// <summary>
        /// Zero parameter return
        /// </summary>
        public static InternalAxisParameter Zeros()
        {
            return new InternalAxisParameter(
                InternalAxisParameterMinMaxValue.Zeros(),
                InternalAxisParameterMinMaxValue.Zeros());
        }
    }

    /// <summary>
    /// Transmit Data Points to Matlab
    /// </summary>
    public class MatlabDataTransmitter : PointCloudDataTransmitter
    {
        private Zenlelio.WELVIREL.MUMCPP.MMatlabSession _MatlabSession;

        /// <summary>
        /// Matlab Data Transmitter
        /// </summary>
        public MatlabDataTransmitter(bool isLive)
            : base(isLive)
        {
            // The session is created at construction but not connected. Connect has to be called
            // before saving, and IsConnected reports the engine state.
            _MatlabSession = new Zenlelio.WELVIREL.MUMCPP.MMatlabSession();
        }

        /// <summary>
        /// Interface has been off
        /// </summary>
        public override void GoOffline()
        {
            // Going offline only clears the live flag. The MATLAB session stays open until
            // DisposeTransmitter quits it.
            _IsLive = false;
        }

        /// <summary>
        /// Engine is Connected
        /// </summary>
        public override bool IsConnected()
        {
            return _MatlabSession.IsEngineConnected;
        }

        /// <summary>
        /// Dispose Transmitter
        /// </summary>
        public override void DisposeTransmitter()
        {
            // Quitting ends the MATLAB session. Calls made on the session after this are not
            // guarded here.
            _MatlabSession.Quit();
        }

        /// <summary>
        /// Transmitte Command
        /// </summary>
        public override void TransmitByCommand(string acqName)
        {
            Zenlelio.WELVIREL.MUMCPP.BaseScanSet scanSet;
            // Only a scan set stored under acqName is written; an unknown name writes nothing and
            // raises no error.
            if (_Data.TryGetValue(acqName, out scanSet))
            {
                string folderPath = System.IO.Path.Combine(Zenlelio.WELVIREL.AppCore.SettingsManager.Instance.LoggingDirectory.FullName, "MATLAB");
                
                // The MATLAB subfolder of the logging directory is created on first use. Without
                // it the save call would be given a path into a folder that does not exist.
                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }

                Zenlelio.WELVIREL.MUMCPP.BaseCalibScanSurface surface;

                int count = scanSet.GetNumOfElements();
                for (int i = 0; i < count; i++ )
                {
                    // Every element of the set is cast to BaseCalibScanSurface, so an element of
                    // any other type makes this cast throw InvalidCastException partway through
                    // the loop.
                    surface = (Zenlelio.WELVIREL.MUMCPP.BaseCalibScanSurface)scanSet[i];

                    // The surface index ends the file name, so each surface of the set gets its own file.
                    string fileName = string.Format("{0:yyyyMMdd_HHmmss}_ScanData_{1}_{2}.mat", DateTime.Now, acqName, i);

                    // The first surface that fails to save throws and stops the loop, so surfaces
                    // before it stay on disk and the ones after it are never written.
                    if (!_MatlabSession.SaveSurfaceData(System.IO.Path.Combine(folderPath, fileName), surface))
                    {
                        throw new MatlabException(MatlabErrorState.FunctionCallFailed, "Saving point cloud data to MATLAB binary file failed");
                    }
                }
            }
        }

        /// <summary>
        /// Socket Transmitter
        /// </summary>
        public override bool IsBinarySocketTransmitter()
        {
            // This transmitter always reports itself as a binary socket transmitter.
            return true;
        }

        /// <summary>
        /// connect to Matlab Engine
        /// </summary>
        public bool Connect()
        {
            // Returns the session's own connect result. Nothing here retries a failed connection
            // or throws when it fails.
            return _MatlabSession.Connect();
        }
    }

    /// <summary>
    /// OpticalParsEventArgs
    /// </summary>
    public class OpticalParsEventArgs : EventArgs
    {
        private OpticalPars par;

        /// <summary>
        /// OpticalParsEventArgs
        /// </summary>
        public OpticalParsEventArgs(OpticalPars par)
        {
            this.par = par;
        }
        
        /// <summary>
        /// Optical parameters
        /// </summary>
        public OpticalPars OpticalPars
        {
            get
            {
                return par;
            }
        }
    }
}
