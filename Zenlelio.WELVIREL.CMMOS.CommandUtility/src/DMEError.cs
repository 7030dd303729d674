/*
 * Builds a static lookup table that maps PredefinedError codes to a severity class and a fixed
 * message, and answers queries against it. The runtime runs the static constructor once, before
 * any member is first used, so the table is complete when it is first read. Every entry is
 * registered through AddPredefinedError, and nothing else in the class writes to the table.
 * GetErrorResponse wraps an entry, a job tag and caller context into a JobResponseErrorMessage.
 * GetErrorMessage and GetSeverityClass go through GetErrorInfoObject, which falls back to the
 * UnknownError entry. GetSeverityName and GetSeverityNameWithoutNumber turn the class into text
 * through TranslateSeverityName, and they handle CollisionDetected before the table is read.
 */
using System;
using System.Collections;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Defines error constants for this CMM that can be used throughout the server. 
	/// </summary>
	public class DMEError
	{
        /// <summary>
        /// Immutable record of one table entry, keeping the severity class, the code and the
        /// message together so that a lookup returns all three at once.
        /// </summary>
        private class ErrorInfo
        {
            /// <summary>
            /// Holds a ZenlelioSeverityClass constant as a plain int. TranslateSeverityName only
            /// knows five constants, so the severity-name methods would print any other value
            /// stored here as "Unknown", while GetSeverityClass would return it unchanged.
            /// </summary>
            internal readonly int severityClass;
            /// <summary>
            /// Keeps the key next to its data so that an entry carries its own code.
            /// GetErrorResponse casts this field to int to get the numeric code of the response.
            /// Table keys are boxed enum values, and Hashtable matches them by enum type and value.
            /// </summary>
            internal readonly PredefinedError errorCode;
			/// <summary>
			/// Fixed text with no placeholders. Details of a particular job travel separately as
			/// the context argument of GetErrorResponse. The string is stored exactly as
			/// registered, including any trailing space, and it is what GetErrorMessage returns.
			/// </summary>
			internal readonly string message;

			/// <summary>
			/// Only AddPredefinedError creates instances. Because the class is private and nested,
			/// no code outside DMEError can build or hold an entry, and callers receive only its
			/// field values through the public methods.
			/// </summary>
			internal ErrorInfo(int severityClass, PredefinedError errorCode, string message)
			{
                // All three fields are readonly and are assigned only here, so an entry keeps the
                // same content for the life of the process once it is registered.
                this.severityClass = severityClass;
				this.errorCode = errorCode;
				this.message = message;
			}
		}

		/// <summary>
		/// Keyed by PredefinedError and holding ErrorInfo values. It is filled only in the static
		/// constructor and read afterwards, so readers see a complete table.
		/// </summary>
		private static Hashtable errorTable;

		/// <summary>
		/// Each code may be registered only once, because Hashtable.Add throws on a duplicate key.
		/// A repeated code would therefore fail type initialization, and every later use of
		/// DMEError would throw TypeInitializationException.
		/// </summary>
		static DMEError()
		{
			// create error table and fill it with error codes
			errorTable = new Hashtable();

            // The order of registration has no effect on lookups, so new codes can be added
            // anywhere. Distinct codes may share the same message text, as the two "Part not
            // aligned" entries do.
            AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.BufferFull, "Buffer full");
            // This entry and the other Error-class entries make GetSeverityClass return the
            // numeric value of ZenlelioSeverityClass.Error. GetSeverityName returns "Error"
            // followed by a space and that same number.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.IllegalTag, "Illegal tag");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.NoSpace, "No space at pos 6");
            // Reserved codes still get a real entry. Looking them up therefore yields a message
            // and a severity, rather than the UnknownError fallback or a failure in the lookups
            // that have no fallback.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.E0003_Reserved, "E0003 reserved");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.E0004_Reserved, "E0004 reserved");
            // Severity is set per entry, not by position or by neighbouring codes. This reserved
            // code is a Warning while the two before it are Errors, so GetSeverityName gives them
            // different names and numbers.
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.E0005_Reserved, "E0005 reserved");
            // This entry and TransactionAborted2 carry nearly the same text, but they are separate
            // keys and are reported with their own numeric codes.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.AbortTransaction, "Transaction aborted. Use ClearAllErrors to continue");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.IllegalCharacter, "Illegal character");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.ProtocolError, "Protocol error");

            // Fatal entries get the name "Error" from GetSeverityNameWithoutNumber, just like
            // Error entries. Moving an entry between Error and Fatal therefore changes the
            // severity number a client sees but not that name text.
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.EmergencyStop, "Emergency stop");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.UnsupportedCommand, "Unsupported command");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IncorrectArguments, "Incorrect arguments");
            // FatalServer is a distinct class that TranslateSeverityName reports as "Fatal server
            // error" rather than "Error".
            AddPredefinedError(ZenlelioSeverityClass.FatalServer, PredefinedError.ControllerCommunicationFailure, "Controller communication failure");
            // An out-of-range argument is only a Warning, while the neighbouring argument checks
            // such as ArgNotRecognized and BadArgument are Fatal. GetSeverityClass returns
            // different classes for these closely related failures.
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ArgumentOutOfRange, "Argument out of range");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ArgNotRecognized, "Argument not recognized");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ArgNotSupported, "Argument not supported");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IllegalCommand, "Illegal command");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.BadContext, "Bad context");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.BadArgument, "Bad argument");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.BadProperty, "Bad property");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.ErrorProcessingMethod, "Error processing method");
            // Warning class: GetSeverityNameWithoutNumber returns "Warning" for this code, and
            // GetSeverityName returns "Warning" followed by a space and the numeric value of
            // ZenlelioSeverityClass.Warning.
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.NoDaemonsActive, "No daemons are active");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.DaemonDoesntExist, "Daemon does not exist");
            // The message ends in a space, and GetErrorMessage and GetErrorResponse pass it on
            // unchanged. That space is the only textual difference from the AbortTransaction
            // message.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.TransactionAborted2, "Transaction aborted. Use ClearAllErrors to continue ");
            // This text repeats only the second sentence of the two transaction-aborted messages,
            // but it is a third separate key. Matching on message substrings would not tell the
            // three apart, while the numeric code does.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.UseClearAllErrorsToContinue, "Use ClearAllErrors to continue");
            
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MachineInErrorState, "Machine in error state");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.IllegalTouch, "Illegal touch");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.AxisDoesntExist, "Axis does not exist");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.NoTouch, "No touch");
            // FatalServer entry: TranslateSeverityName names it "Fatal server error", unlike the
            // Fatal entries around it, which print as "Error".
            AddPredefinedError(ZenlelioSeverityClass.FatalServer, PredefinedError.NumAnglesNotSupportedIncurrentDevice, "Number of angles not supported on current device");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.SurfaceNotFound, "Surface not found");
            // ThetaOutOfRange is Fatal, while SpecifiedAngleOutOfRange further down is Error. Both
            // angle range failures print the name "Error", but GetSeverityClass and
            // GetSeverityName report different numbers for them.
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ThetaOutOfRange, "Theta out of range");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.ErrorDuringHome, "Error during home");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.TargetPositionOutOfMachineVolume, "Target position out of machine volume");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AirPressureOutOfRange, "Air pressure out of range");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.VectorHasNoNorm, "Vector has no norm");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.UnableToMove, "Unable to move");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.BadLockCombinations, "Bad lock combinations");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.CoordinateSystemNotFound, "Coordinate system not found");

            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.FailedToReSeatHead, "Failed to re seat head");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ProbeNotArmed, "Probe not armed");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolNotFound, "Tool not found");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolNotDefined, "Tool not defined");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.CollectionNotFound, "Collection not found");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolNotAlignableToGivenOrientation, "Tool not alignable to given orientation");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolPropertyNotApplicable, "Tool property not applicable");
            // ToolNotAlignable is registered with the same message as
            // ToolNotAlignableToGivenOrientation, two entries earlier. GetErrorMessage returns
            // identical text for both, and only the numeric code in a JobResponseErrorMessage
            // tells them apart.
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolNotAlignable, "Tool not alignable to given orientation");

            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolNotCalibrated, "Tool not calibrated");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.HeadErrorExcessiveForce, "Head error excessive force");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.WrongProbeType, "Type of probe does not allow this operation");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NoAcquisitionBuffer, "Raw data of acquisition not available");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NoSharedMemorySpace, "No shared memory space available");

            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.LimitEncountered, "Machine limit encountered. Move out of limits");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AxisNotActive, "Axis not active");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.AxisPositionNotAccurate, "Axis position error");
            // With the FatalServer class, GetSeverityName returns "Fatal server error" followed by
            // a space and the FatalServer class number for this code.
            AddPredefinedError(ZenlelioSeverityClass.FatalServer, PredefinedError.ScaleReadHeadFailure, "Scale read head failure");
            // CollisionDetected is special-cased in GetSeverityName and
            // GetSeverityNameWithoutNumber, so the Fatal class given here is not what those
            // methods print for it.
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.CollisionDetected, "Collision");
            // The CollisionDetected entry above is still needed even though both severity-name
            // methods skip it. GetErrorResponse, GetErrorMessage and GetSeverityClass read it from
            // the table like any other entry.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.SpecifiedAngleOutOfRange, "Specified angle out of range");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.PartNotAligned, "Part not aligned");

            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.WrongFormatForBinarySocketSetup, "Wrong format for binary socket setup");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.PortNotAvailableForBinarySocket, "Port is not available for binary socket");
        
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.PartNotAligned2, "Part not aligned");
        
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.WrongToolMounted, "Wrong tool mounted");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.SessionNotStarted, "Session not started");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.SessionAlreadyStarted, "Session already started");

            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.RackNotYetDetermined, "Rack not yet determined");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ToolDataCorrupted, "Tool data are corrupted");

            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.RequestedSubTypeNotAvailable, "Requested suptype is not available");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.DrivesAreOff, "Drives are off");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ReferencePointIsInvalid, "Reference point is invalid");
            // This group of rename and naming entries is Warning class, so the severity-name
            // methods report them as "Warning" and not as "Error".
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.AliasNameAlreadyInUse, "Aliasname already in use");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.RenameNotAllowed, "Rename not allowed");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ComponentnameAlreadyInUse, "Componentname already in use");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ProhibitedCharacterInRename, "Invalid characters used for rename");
			// The message text and the enum member name are independent. Through GetErrorMessage
			// and GetErrorResponse a client receives the text and the numeric value, never the
			// member name.
			AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.EndtimeExceeded, "Timout during Server and Client synchronization");
			AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ConfigCorrupt, "Configuration files are corrupted");
			
			AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.TaratorError, "Taration error");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.SyntaxError, "Syntax error in communication to the controller");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.ExternalCollision, "External collision");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.MachineLimitsWouldBeExceeded, "Machine limits would be exceeded");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ProbeHeadNotCorrectlyFixed, "Probe head not correctly fixed");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.SensorNotAllowedInThisCMM, "Sensor not allowed in this CMM");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NoStandstillReachable, "No Standstill reachable");
            // This entry and the next are both Warnings, although here the command ran with
            // clamped values and in the next it did not run. The severity does not separate the
            // two outcomes; only the code and the message do.
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ExecNoMachineLimitsWouldBeExceeded, "Command executed, but values set to limit, machine limits would be exceeded");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ExecNotNoSupportHowMachine, "Command not executed, command not supported by machine");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IncompleteResult, "Incomplete result");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.CorruptedResult, "Corrupted result");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.ConnectionToCameraLost, "Connection to camera lost");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.MethodExecutionError, "Method execution error");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IllumOptNoSuitableLightFound, "Illumination optimization: No suitable light setting found");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IllumOptStartOrEndInvalid, "Illumination optimization: Startpoint or endpoint is outside the image");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IllumOptPointOutsideImage, "Illumination optimization: At least one of the given points is outside image");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IllumNoCompleteLinearisationObjects, "Not all illumination objects have been linearised");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IllumObjectNotFound, "Illumination object not found");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.CalibErrorPrerequisiteMissing, "Preconditions for calibration are not fullfiled. A calibration isn't possible");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.CalibErrorWrongSphereTiltAngle, "The direction of the sphere and the probe shaft did not allow a calibration");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.RdsOffsetNotCalculated, "The offset from RDS isn't determined yet");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.RefLengthNotCalculated, "The required RefLength isn't determined yet");
            // The four mover corrector entries are all Fatal, so GetSeverityName gives each of
            // them "Error" followed by the Fatal class number.
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MvCorrMissingReferenceCircle, "The mover corrector has to less reference circles");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MvCorrToManyReferenceCircle, "The mover corrector has to much reference circles");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MvCorrDeviationBetweenRefAndMeaPos, "The mover corrector has found a discrepancy of the corrected position to the uncorrected one may be there was a collision.");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MvCorrAlgorithm, "The mover corrector had a serious error");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.SHMemCouldNotBeFound, "The shared memory does not exist");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ProbingAbortedByUser, "Probing was aborted by user");
			// Most autofocus entries are Fatal, but the two focus-start-position entries are
			// Error. GetSeverityNameWithoutNumber names them all "Error", while GetSeverityClass
			// returns different numbers.
			AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA, "Autofocus error!");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocAInit, "Autofocus error during initialization of camera");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocAAutoExposeError, "Autofocus error during optimization of camera settings");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocAInitError, "Autofocus initialization error");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocAscanFailed, "Autofocus error! Low contrast or range too short");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocAscanFocusStartpos, "Autofocus error! Range too short");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.AfocAFocusStartposIsStartofscanarea, "Focus position outside of the range, probably in front of the start of the range");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.AfocAFocusStartposIsEndofscanarea, "Focus position outside of the range, probably behind the end of the range");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocAToolIncorrectlyMounted, "Tool not properly mounted");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA_ROI_TooSmall, "Autofocus error! ROI too small");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA_Synchron_Failed, "Autofocus error! Synchronization of camera and controller failed");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA_ParaValuesFileProblem, "Invalid or missing autofocus parameters file");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA_IntegrVals_Timeout, "Error at autofocus timeout during calculation of sharpness values");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA_NotEnough_IntegralVal, "Autofocus error! Not enough sharpness values to calculate focus position");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.AfocA_NotEnough_Positions, "Autofocus error! Not enough positions to calculate focus position");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.CameraAutoExposeFailed, "Auto Exposure wasn't successful.");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.MatlabEngineNotConnected, "Matlab engine not connected");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.MatlabCallFailed, "Matlab function call failed");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.PortIsEmpty, "Port is empty");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.GetPartTempNoPartTempSensors, "No workpiece temperature sensors found");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.GetPartTempSensorCoefficientIsZero, "Workpiece coefficient is 0. No workpiece temperature correction active.");
            // Info class: GetErrorResponse still wraps this entry in a JobResponseErrorMessage. An
            // informational notice therefore travels the same path as a real error, and only the
            // severity class tells the two apart.
            AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.GetPartTempPartTempIs20Degree, "Part temperature is set to 20 degrees.");

            // The line scanner entries mix Error, Warning and Fatal. The class given on each line,
            // not membership in the scanner group, decides what GetSeverityClass returns.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.IAO_LineScannerInternalError, "Internal line scanner error occured");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.IAO_LineScannerErrorDuringScan, "Line scanner error during scan occured");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IAO_LineScannerErrorAtTerminatingScan, "Line scanner error at termination of scan occured");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.IAO_LineScannerNotEnoughOrTooFewNominals, "Line scanner has insufficient or too few nominals");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IAO_LineScannerNoDataConnection, "Line scanner has no connected data connection");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.IAO_LineScannerErrorAtDataTransmission, "Error occurs during data transmission");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IAO_LineScannerTooManyMissedTriggersAtStart, "Line scanner has too many missed triggers at begin of sweep");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IAO_LineScannerTooManyConsecutiveMissedTriggersDuringSweep, "Line scanner has too many consecutive missed triggers during sweep");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IAO_LineScannerTriggerCounterInconsistency, "Line scanner trigger counter inconsistency occured");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.IAO_LineScannerTooManyTriggersByDisturbances, "Line scanner too many triggers by disturbance");

            // Both delete-acquisition entries mean there is nothing to delete, but the first is
            // Info and the second Warning. GetSeverityNameWithoutNumber returns "Info" for the
            // first and "Warning" for the second.
            AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.DeleteAcqNoDataFound, "Delete acquisition has nothing to delete");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.DeleteAcqNoDataForGivenNameFound, "Delete acquisition has nothing to delete - name does not exist");

            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.MDM_SessionNotStarted, "MDM Session not started");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.MDM_WrongControllerVersionForMDMCommunication, "Wrong controller version for MDM communication");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.MDM_NoComponentIdInformationAvailable, "No component ID information available");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.MDM_UnableToAuthenticate, "Unable to authenticate");

            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SC_UnableToAuthenticateService, "Unable to authenticate service. Wrong key.");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SC_UnableToAuthenticateService_NoSecret, "Unable to authenticate service. No authentication secret is set. Call CZGetSecret()");

            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ConfigurationNotAvailable, "No config for editing available");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.ConfigurationValueNotFound, "No corresponding entry for given config value found");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NoMachineAvailable, "No machine connection is available");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.UnknownMachineConfiguration, "Unknown machine configuration");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MissingLicense, "DME Server license is missing");
			
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.LIVESTREAM_SOCKET_FOR_SESSION_ALREADY_CREATED, "Livestream socket for this session already created");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.LIVESTREAM_NOT_AVAILABLE_WITH_CURRENT_TOOL, "The current tool is not able to send a livestream");
			AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.LIVESTREAM_TRANSMITTER_NOT_AVAILABLE, "Transmitter was not created or is already released");
			
			// The configuration database entries are Warnings, except SCRDB_ConfigExportFailed.
			// That entry is Fatal and therefore gets the name "Error" from the severity-name
			// methods.
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SCRDB_ConfigImportMissingFile, "Error on config import: Backup-File was created with newer sql-server version.");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SCRDB_ConfigMigrationFailed, "Error during migration.");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SCRDB_ConfigMigrationMissingFile, "Can not migrate. No old config to migrate was found.");
			AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.SCRDB_ConfigExportFailed, "Error during export of configurations.");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SCRDB_ConfigImportTryingToRestoreNEQCurrentConfigVersion, "Error on config import: File doesn't exist.");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SCRDB_ConfigImportInvalidFile, "No valid backup file to import");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SCRDB_ConfigImportOtherReasons, "Error during config import. Import not possible.");
			// A user cancel is registered as Info, so the severity-name methods report it as
			// "Info" rather than as an error.
			AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.USER_CANCELED_OPERATION, "User canceled the command");
			
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SensorSwitchFailed, "Sensor switch failed");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.CMMConnectionAborted, "CMM connection aborted");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.CMMCASError, "CMM Error 425 with sensorcarrier. Please, call service.");
			// Shares its message with MDM_NoComponentIdInformationAvailable. Both keys are
			// registered, so either code can be looked up, but the message alone does not show
			// which of them was raised.
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.NoComponentIdInformationAvailable, "No component ID information available");
            AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.NotYetImplemented, "Not yet implemented");
            // UnknownError is the fallback entry for GetErrorMessage and GetSeverityClass. It must
            // stay registered, or those methods throw NullReferenceException for codes missing
            // from the table.
            AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.UnknownError, "Unknown error");
            AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.NameAlreadyInUse, "Name already in use");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.MultipleArmInterlockZoneWarning, "Multiple arm system: interlock zone warning");
			AddPredefinedError(ZenlelioSeverityClass.Warning, PredefinedError.SessionWithoutMachine, "Session without machine control, command not allowed");
			AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NoDrivesOnCMM, "No drives on cmm !");
			// MachineReady and AppAlreadyConnected are Info entries served by the same methods as
			// errors. TranslateSeverityName names them "Info", and GetErrorResponse can still send
			// them as error responses.
			AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.MachineReady, "Machine ready");
			AddPredefinedError(ZenlelioSeverityClass.Info, PredefinedError.AppAlreadyConnected, "App already connected");
			AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NoConnectionToCMM, "No valid connection with the CMM. Please restart DME Server");
            // Codes of the ServerBaseException family (CommandUtility.cs)
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.MachineCoordinateLimitReached, "Machine coordinate limit reached");
            AddPredefinedError(ZenlelioSeverityClass.Fatal, PredefinedError.NotInitialized, "Not initialized");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.NoDppCamera, "No DPP camera available for calibration");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.InputParameterError, "Input parameter error");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.ScanningWayCalculationError, "Calculation error while calculating a way during scanning");
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.ProbeAndSphereCalibrationVectorNull, "Sphere center and probe shaft direction are not calibrated");
            // Last registration. For a PredefinedError member with no line here, GetErrorMessage
            // and GetSeverityClass return the UnknownError text and class, while the other lookups
            // in this class fail for that code.
            AddPredefinedError(ZenlelioSeverityClass.Error, PredefinedError.UnspecifiedErrorInCalibration, "Unspecified error in calibration");
		}

        /// <summary>
        /// Creates a JobResponseErrorMessage instance from the given parameters.
        /// See the DME interface documentation for more information. 
        /// </summary>
        public static JobResponseErrorMessage GetErrorResponse( JobTag jobTag, PredefinedError errorCode, string context)
        {
			// There is no fallback here. A code missing from the table yields null, and reading
			// errorInfo.severityClass then throws NullReferenceException.
			ErrorInfo errorInfo = (ErrorInfo) errorTable[errorCode];
            // finally, create response message. 
            return new JobResponseErrorMessage(jobTag, errorInfo.severityClass, (int)errorInfo.errorCode, context, errorInfo.message);
        }
   
		/// <summary>
		/// Returns the message string for the given error code. 
		/// </summary>
		/// <param name="errorCode"></param>
		/// <returns></returns>
		public static string GetErrorMessage(PredefinedError errorCode)
		{
			// Codes not in the table fall back to the UnknownError message.
			return GetErrorInfoObject(errorCode).message;
		}

		/// <summary>
		/// Returns the severity class for the given error code. 
		/// </summary>
		/// <param name="errorCode"></param>
		/// <returns></returns>
		public static int GetSeverityClass(PredefinedError errorCode)
		{
			// Codes not in the table fall back to the UnknownError severity class.
			return GetErrorInfoObject(errorCode).severityClass;
		}

		/// <summary>
		/// Only GetErrorMessage and GetSeverityClass use this shared lookup. For example, for a
		/// code with no entry the first index returns null and the second returns the UnknownError
		/// entry, so the callers get "Unknown error" and the numeric value of
		/// ZenlelioSeverityClass.Info. The ErrorInfo returned is the instance stored in the table.
		/// </summary>
		private static ErrorInfo GetErrorInfoObject(PredefinedError errorCode)
		{
			// The ?? operator substitutes the UnknownError entry only when the key is absent. The
			// as cast returns null instead of throwing if a stored value were of another type.
			return (errorTable[errorCode] ?? errorTable[PredefinedError.UnknownError]) as ErrorInfo;
		}

		/// <summary>
		/// Returns the severity name AND number for the severity class of the given error code. 
		/// </summary>
		public static string GetSeverityName(PredefinedError errorCode)
		{
			// Collisions are reported as "Collision " plus the enum number of the code, not as the
			// severity name plus the severity number used for every other code.
			if (errorCode == PredefinedError.CollisionDetected)
				return "Collision " + (int)PredefinedError.CollisionDetected;

			// This is a direct lookup without the UnknownError fallback, so an unregistered code
			// throws NullReferenceException on the next line.
			ErrorInfo info = (ErrorInfo) errorTable[errorCode];
			
			// The result is the name followed by the numeric severity class, for example "Warning
			// " plus the value of ZenlelioSeverityClass.Warning.
			return TranslateSeverityName(info.severityClass) + " " + info.severityClass;
		}

		/// <summary>
		/// Returns the severity name without number for the severity class of the given error code. 
		/// </summary>
		public static string GetSeverityNameWithoutNumber(PredefinedError errorCode)
		{
			// This keeps collisions consistent with GetSeverityName, which also reports them by
			// the name "Collision".
			if (errorCode == PredefinedError.CollisionDetected)
				return "Collision";

			// There is no UnknownError fallback here either, so an unregistered code throws
			// NullReferenceException.
			return TranslateSeverityName(((ErrorInfo) errorTable[errorCode]).severityClass);
		}

		/// <summary>
		/// Translates the given severity class number to a name string.
		/// </summary>
		/// <param name="severityClass"></param>
		/// <returns></returns>
		public static string TranslateSeverityName(int severityClass)
		{
			// Fatal and Error both map to the text "Error", so the name alone cannot tell them
			// apart. GetSeverityName appends the class number for that reason.
			if (severityClass == ZenlelioSeverityClass.Info)
				return "Info";
			else if (severityClass == ZenlelioSeverityClass.Warning)
				return "Warning";
			else if (severityClass == ZenlelioSeverityClass.Error)
				return "Error";
			else if (severityClass == ZenlelioSeverityClass.Fatal)
				return "Error";
			else if (severityClass == ZenlelioSeverityClass.FatalServer)
				return "Fatal server error";
			// Any class number outside the five known ones, including ones from callers, yields
			// "Unknown" rather than throwing.
			return "Unknown";
		}

		/// <summary>
		/// Adds the error code and its corresponding severity and message to an internal error table.
		/// </summary>
		private static void AddPredefinedError(int severityClass, PredefinedError errorCode, string message)
		{
			// Hashtable.Add throws ArgumentException if the code is already present, so duplicates
			// are caught at type initialization.
			errorTable.Add( errorCode, new ErrorInfo( severityClass, errorCode, message));
		}
	}
}
