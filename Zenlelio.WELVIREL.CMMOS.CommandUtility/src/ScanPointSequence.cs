/*
 * Holds a container of measured points and exposes one point at a time through per-point
 * properties, chosen by a shared cursor, Position. Every per-point property reads or writes
 * values.Element(position), so callers set Position first and then get or set fields. SetMeasPoint
 * copies another point into the current slot, and GetMeasPoint copies the current slot out into a
 * new CMMMeasPoint. GetScanResponse ignores the cursor, walks every slot up to Length, and
 * flattens the requested properties into one double array. File persistence and disposal are
 * handed straight to the container.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.MUMCPP.MeasPointContainer;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// The class is both a whole point sequence and, through Position, a single ICMMMeasPoint view
	/// onto one slot of that sequence.
	/// </summary>
	public class ScanPointSequence: ICMMMeasPoint, System.IDisposable
	{
		#region Scan point implementation
		/// <summary>
		/// The container is created with the given length, and Length later reports that capacity.
		/// Position starts at 0, the default for an int field, so the first slot is addressed until
		/// Position is changed.
		/// </summary>
		public ScanPointSequence( int length )
		{
			values = new CMMMeasPointContainer( length );
		}

		/// <summary>
		/// The container's own default constructor decides the starting capacity here.
		/// </summary>
		public ScanPointSequence()
		{
			values = new CMMMeasPointContainer();
		}

		/// <summary>
		/// Copies every field of the given point into the slot at the current Position through this
		/// class's setters, so set Position before calling. A null MeasPoint throws on the first
		/// read. IJK, XYZVector, XYZPosition and IJKVector need no separate copy, because they
		/// share their storage with I/J/K and X/Y/Z. CMMRawData and LogMe are not copied, since
		/// this class keeps neither.
		/// </summary>
		public void SetMeasPoint( ICMMMeasPoint MeasPoint )
		{
			X			= MeasPoint.X;
			Y			= MeasPoint.Y;
			Z			= MeasPoint.Z;
			XCorr		= MeasPoint.XCorr;
			YCorr		= MeasPoint.YCorr;
			ZCorr		= MeasPoint.ZCorr;
			R			= MeasPoint.R;
			I			= MeasPoint.I;
			J			= MeasPoint.J;
			K			= MeasPoint.K;
			A			= MeasPoint.A;
			B			= MeasPoint.B;
			C			= MeasPoint.C;
			Q			= MeasPoint.Q;
			ER			= MeasPoint.ER;
			Fx			= MeasPoint.Fx;
			Fy			= MeasPoint.Fy;
			Fz			= MeasPoint.Fz;
			Rx			= MeasPoint.Rx;
			Ry			= MeasPoint.Ry;
			Rz			= MeasPoint.Rz;
			Sx			= MeasPoint.Sx;
			Sy			= MeasPoint.Sy;
			Sz			= MeasPoint.Sz;
			SxLin		= MeasPoint.SxLin;
			SyLin		= MeasPoint.SyLin;
			SzLin		= MeasPoint.SzLin;
			SxCorr		= MeasPoint.SxCorr;
			SyCorr		= MeasPoint.SyCorr;
			SzCorr		= MeasPoint.SzCorr;
			Ax			= MeasPoint.Ax;
			Ay			= MeasPoint.Ay;
			Az			= MeasPoint.Az;
			V			= MeasPoint.V;
			Timestamp	= MeasPoint.Timestamp;
			MissedTriggers = MeasPoint.MissedTriggers;
			TriggerNr	= MeasPoint.TriggerNr;
			AvailableAxis = MeasPoint.AvailableAxis;
			KindOfMeasPoint = MeasPoint.KindOfMeasPoint;
			CustomData	= MeasPoint.CustomData;
			IsValid		= MeasPoint.IsValid;
		}

		/// <summary>
		/// Writes the whole container, not just the current slot, so the value of Position does not
		/// matter here.
		/// </summary>
		public void ToFile( string IniFile )
		{
			values.ToFile( IniFile );
		}

		/// <summary>
		/// Loads the whole container from the file, replacing slot contents. Position is left
		/// unchanged and may then address a different point.
		/// </summary>
		public void FromFile( string IniFile )
		{
			values.FromFile( IniFile );
		}

		/// <summary>
		/// Builds a new CMMMeasPoint and fills it from the slot at the current Position using the
		/// same field list as SetMeasPoint. Value fields in the result stay fixed even if this
		/// sequence's slots change later.
		/// </summary>
		public CMMMeasPoint GetMeasPoint()
		{
			CMMMeasPoint point = new CMMMeasPoint();
			
			point.X			= X;
			point.Y			= Y;
			point.Z			= Z;
			point.XCorr		= XCorr;
			point.YCorr		= YCorr;
			point.ZCorr		= ZCorr;
			point.R			= R;
			point.I			= I;
			point.J			= J;
			point.K			= K;
			point.A			= A;
			point.B			= B;
			point.C			= C;
			point.Q			= Q;
			point.ER		= ER;
			point.Fx		= Fx;
			point.Fy		= Fy;
			point.Fz		= Fz;
			point.Rx		= Rx;
			point.Ry		= Ry;
			point.Rz		= Rz;
			point.Sx		= Sx;
			point.Sy		= Sy;
			point.Sz		= Sz;
			point.SxLin		= SxLin;
			point.SyLin		= SyLin;
			point.SzLin		= SzLin;
			point.SxCorr	= SxCorr;
			point.SyCorr	= SyCorr;
			point.SzCorr	= SzCorr;
			point.Ax		= Ax;
			point.Ay		= Ay;
			point.Az		= Az;
			point.V			= V;
			point.Timestamp	= Timestamp;
			point.MissedTriggers = MissedTriggers;
			point.TriggerNr		 = TriggerNr;
			point.AvailableAxis  = AvailableAxis;
			point.KindOfMeasPoint= KindOfMeasPoint;
			point.CustomData	 = CustomData;
			point.IsValid		 = IsValid;

			return point;
		}

		/// <summary>
		/// The getter always returns an empty string, and the setter discards its value.
		/// </summary>
		public string CMMRawData
		{
			get
			{
				// not supported
				return string.Empty;
			}
			set
			{
				// not supported
			}
		}
		/// <summary>
		/// Plain cursor with no range check. An out-of-range value only has an effect when a
		/// property later calls values.Element(position), and that behaviour belongs to the
		/// container.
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
		/// Reports the container's capacity, not the number of filled points. For example, a
		/// sequence built with 100 slots that holds 40 points gives Length 100 and
		/// GetNumberOfPoints 40. GetScanResponse iterates over this capacity.
		/// </summary>
		public int Length
		{
			get
			{
				return values.GetCapacity();
			}
		}
		/// <summary>
		/// Despite the method-like name, this is a read-only property returning the container's
		/// count of points.
		/// </summary>
		public int GetNumberOfPoints
		{
			get
			{
				return values.GetNumOfPoints();
			}
		}
		/// <summary>
		/// Reads and writes the axis flags of the slot at Position. SetMeasPoint copies them along
		/// with the coordinate values.
		/// </summary>
		public AxisAvailable AvailableAxis
		{
			get
			{
				return values.Element( position ).m_AxisAvailable;
			}
			set
			{
				values.Element( position ).m_AxisAvailable = value;
			}
		}
		public MeasPointKind KindOfMeasPoint
		{
			get
			{
				return values.Element( position ).m_MeasPointKind;
			}
			set
			{
				values.Element( position ).m_MeasPointKind = value;
			}
		}
		/// <summary>
		/// X, Y and Z map to indices 0, 1 and 2 of the raw probing coordinate array. XYZVector and
		/// XYZPosition use the same three entries.
		/// </summary>
		[DMEGetAttribute]
		public double X
		{
			get
			{
				return values.Element( position ).m_ProbingCoordRaw[ 0 ];
			}
			set
			{
				values.Element( position ).m_ProbingCoordRaw[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Y
		{
			get
			{
				return values.Element( position ).m_ProbingCoordRaw[ 1 ];
			}
			set
			{
				values.Element( position ).m_ProbingCoordRaw[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Z
		{
			get
			{
				return values.Element( position ).m_ProbingCoordRaw[ 2 ];
			}
			set
			{
				values.Element( position ).m_ProbingCoordRaw[ 2 ] = value;
			}
		}
		/// <summary>
		/// The corrected coordinates live in a separate array from the raw X/Y/Z, so writing one
		/// set leaves the other unchanged.
		/// </summary>
		public double XCorr
		{
			get
			{
				return values.Element( position ).m_ProbingCoordCorrected[ 0 ];
			}
			set
			{
				values.Element( position ).m_ProbingCoordCorrected[ 0 ] = value;
			}
		}
		public double YCorr
		{
			get
			{
				return values.Element( position ).m_ProbingCoordCorrected[ 1 ];
			}
			set
			{
				values.Element( position ).m_ProbingCoordCorrected[ 1 ] = value;
			}
		}
		public double ZCorr
		{
			get
			{
				return values.Element( position ).m_ProbingCoordCorrected[ 2 ];
			}
			set
			{
				values.Element( position ).m_ProbingCoordCorrected[ 2 ] = value;
			}
		}
		[DMEGetAttribute]
		public double R
		{
			get
			{
				return values.Element( position ).m_r;
			}
			set
			{
				values.Element( position ).m_r = value;
			}
		}
		/// <summary>
		/// I, J and K share m_ProbingDirection with IJK and IJKVector, so a write through any of
		/// them is seen by all the others.
		/// </summary>
		[DMEGetAttribute]
		public double I
		{
			get
			{
				return values.Element( position ).m_ProbingDirection[ 0 ];
			}
			set
			{
				values.Element( position ).m_ProbingDirection[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double J
		{
			get
			{
				return values.Element( position ).m_ProbingDirection[ 1 ];
			}
			set
			{
				values.Element( position ).m_ProbingDirection[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double K
		{
			get
			{
				return values.Element( position ).m_ProbingDirection[ 2 ];
			}
			set
			{
				values.Element( position ).m_ProbingDirection[ 2 ] = value;
			}
		}
		[DMEGetAttribute]
		public double A
		{
			get
			{
				return values.Element( position ).m_CarrierAxis[ 0 ];
			}
			set
			{
				values.Element( position ).m_CarrierAxis[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double B
		{
			get
			{
				return values.Element( position ).m_CarrierAxis[ 1 ];
			}
			set
			{
				values.Element( position ).m_CarrierAxis[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double C
		{
			get
			{
				return values.Element( position ).m_CarrierAxis[ 2 ];
			}
			set
			{
				values.Element( position ).m_CarrierAxis[ 2 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Q
		{
			get
			{
				return values.Element( position ).m_q;
			}
			set
			{
				values.Element( position ).m_q = value;
			}
		}
		[DMEGetAttribute]
		public double ER
		{
			get
			{
				return values.Element( position ).m_er;
			}
			set
			{
				values.Element( position ).m_er = value;
			}
		}
		/// <summary>
		/// Fx, Fy and Fz are indices 0 to 2 of the slot's force array, and GetScanResponse emits
		/// them under the matching property ids.
		/// </summary>
		[DMEGetAttribute]
		public double Fx
		{
			get
			{
				return values.Element( position ).m_Force[ 0 ];
			}
			set
			{
				values.Element( position ).m_Force[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Fy
		{
			get
			{
				return values.Element( position ).m_Force[ 1 ];
			}
			set
			{
				values.Element( position ).m_Force[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Fz
		{
			get
			{
				return values.Element( position ).m_Force[ 2 ];
			}
			set
			{
				values.Element( position ).m_Force[ 2 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Rx
		{
			get
			{
				return values.Element( position ).m_CAA_RotCalib[ 0 ];
			}
			set
			{
				values.Element( position ).m_CAA_RotCalib[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Ry
		{
			get
			{
				return values.Element( position ).m_CAA_RotCalib[ 1 ];
			}
			set
			{
				values.Element( position ).m_CAA_RotCalib[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Rz
		{
			get
			{
				return values.Element( position ).m_CAA_RotCalib[ 2 ];
			}
			set
			{
				values.Element( position ).m_CAA_RotCalib[ 2 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Sx
		{
			get
			{
				return values.Element( position ).m_SensorAxisRaw[ 0 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisRaw[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Sy
		{
			get
			{
				return values.Element( position ).m_SensorAxisRaw[ 1 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisRaw[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Sz
		{
			get
			{
				return values.Element( position ).m_SensorAxisRaw[ 2 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisRaw[ 2 ] = value;
			}
		}
		/// <summary>
		/// The linearised and corrected sensor values come from arrays separate from Sx/Sy/Sz.
		/// GetScanResponse has no case for them.
		/// </summary>
		public double SxLin
		{
			get
			{
				return values.Element( position ).m_SensorAxisLin[ 0 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisLin[ 0 ] = value;
			}
		}
		public double SyLin
		{
			get
			{
				return values.Element( position ).m_SensorAxisLin[ 1 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisLin[ 1 ] = value;
			}
		}
		public double SzLin
		{
			get
			{
				return values.Element( position ).m_SensorAxisLin[ 2 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisLin[ 2 ] = value;
			}
		}
		public double SxCorr
		{
			get
			{
				return values.Element( position ).m_SensorAxisCorrected[ 0 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisCorrected[ 0 ] = value;
			}
		}
		public double SyCorr
		{
			get
			{
				return values.Element( position ).m_SensorAxisCorrected[ 1 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisCorrected[ 1 ] = value;
			}
		}
		public double SzCorr
		{
			get
			{
				return values.Element( position ).m_SensorAxisCorrected[ 2 ];
			}
			set
			{
				values.Element( position ).m_SensorAxisCorrected[ 2 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Ax
		{
			get
			{
				return values.Element( position ).m_Acceleration[ 0 ];
			}
			set
			{
				values.Element( position ).m_Acceleration[ 0 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Ay
		{
			get
			{
				return values.Element( position ).m_Acceleration[ 1 ];
			}
			set
			{
				values.Element( position ).m_Acceleration[ 1 ] = value;
			}
		}
		[DMEGetAttribute]
		public double Az
		{
			get
			{
				return values.Element( position ).m_Acceleration[ 2 ];
			}
			set
			{
				values.Element( position ).m_Acceleration[ 2 ] = value;
			}
		}
		[ DMEGetAttribute]
		public double Timestamp
		{
			get
			{
				return values.Element( position ).m_timestamp;
			}
			set
			{
				values.Element( position ).m_timestamp = value;
			}
		}
		/// <summary>
		/// Stored as an int. GetScanResponse widens it implicitly to double when it flattens the
		/// points.
		/// </summary>
		[ DMEGetAttribute]
		public int MissedTriggers
		{
			get
			{
				return values.Element( position ).m_missedTriggers;
			}
			set
			{
				values.Element( position ).m_missedTriggers = value;
			}
		}
		[ DMEGetAttribute]
		public int TriggerNr
		{
			get
			{
				return values.Element( position ).m_triggerNr;
			}
			set
			{
				values.Element( position ).m_triggerNr = value;
			}
		}
		[ DMEGetAttribute]
		public bool IsValid
		{
			get
			{
				return values.Element( position ).m_isValid;
			}
			set
			{
				values.Element( position ).m_isValid= value;
			}
		}
		/// <summary>
		/// Each get builds a new DMEIJK from the three direction entries. Changing fields on the
		/// returned object does not write back; only assigning the whole property stores new
		/// values.
		/// </summary>
		[ DMEGetAttribute]
		public DMEIJK IJK
		{
			get
			{
				return new DMEIJK( values.Element( position ).m_ProbingDirection[ 0 ],
									values.Element( position ).m_ProbingDirection[ 1 ],
									values.Element( position ).m_ProbingDirection[ 2 ]);
			}
			set
			{
				values.Element( position ).m_ProbingDirection[ 0 ] = value.i;
				values.Element( position ).m_ProbingDirection[ 1 ] = value.j;
				values.Element( position ).m_ProbingDirection[ 2 ] = value.k;
			}
		}
		/// <summary>
		/// XYZVector and XYZPosition are two views of the same raw coordinates. Setting either one
		/// overwrites X, Y and Z.
		/// </summary>
		public Zenlelio.WELVIREL.Math.Vector XYZVector
		{
			get
			{
				return new Zenlelio.WELVIREL.Math.Vector(	values.Element( position ).m_ProbingCoordRaw[ 0 ],
											values.Element( position ).m_ProbingCoordRaw[ 1 ],
											values.Element( position ).m_ProbingCoordRaw[ 2 ] );
			}
			set
			{
				values.Element( position ).m_ProbingCoordRaw[ 0 ] = value.X;
				values.Element( position ).m_ProbingCoordRaw[ 1 ] = value.Y;
				values.Element( position ).m_ProbingCoordRaw[ 2 ] = value.Z;
			}
		}
		public Zenlelio.WELVIREL.Math.Position XYZPosition
		{
			get
			{
				return new Zenlelio.WELVIREL.Math.Position(	values.Element( position ).m_ProbingCoordRaw[ 0 ],
											values.Element( position ).m_ProbingCoordRaw[ 1 ],
											values.Element( position ).m_ProbingCoordRaw[ 2 ] );
			}
			set
			{
				values.Element( position ).m_ProbingCoordRaw[ 0 ] = value.X;
				values.Element( position ).m_ProbingCoordRaw[ 1 ] = value.Y;
				values.Element( position ).m_ProbingCoordRaw[ 2 ] = value.Z;
			}
		}
		public Zenlelio.WELVIREL.Math.Vector IJKVector
		{
			get
			{
				return new Zenlelio.WELVIREL.Math.Vector(	values.Element( position ).m_ProbingDirection[ 0 ],
											values.Element( position ).m_ProbingDirection[ 1 ],
											values.Element( position ).m_ProbingDirection[ 2 ] );
			}
			set
			{
				values.Element( position ).m_ProbingDirection[ 0 ] = value.X;
				values.Element( position ).m_ProbingDirection[ 1 ] = value.Y;
				values.Element( position ).m_ProbingDirection[ 2 ] = value.Z;
			}
		}
		/// <summary>
		/// Velocity is returned as a new Vector on each get. It has no property id case in
		/// GetScanResponse, so it cannot be flattened there.
		/// </summary>
		public Zenlelio.WELVIREL.Math.Vector V
		{
			get
			{
				return new Zenlelio.WELVIREL.Math.Vector(	values.Element( position ).m_Velocity[ 0 ],
											values.Element( position ).m_Velocity[ 1 ],
											values.Element( position ).m_Velocity[ 2 ] );
			}
			set
			{
				values.Element( position ).m_Velocity[ 0 ] = value.X;
				values.Element( position ).m_Velocity[ 1 ] = value.Y;
				values.Element( position ).m_Velocity[ 2 ] = value.Z;
			}
		}
		/// <summary>
		/// The setter stores the given array in the slot as it is. Null is passed through without a
		/// check.
		/// </summary>
		public string[] CustomData
		{
			get
			{
				return values.Element( position ).customData;
			}
			set
			{
				values.Element( position ).customData = value;
			}
		}

		/// <summary>
		/// Always reports false, and assignments are ignored.
		/// </summary>
		public bool LogMe
		{
			get { return false; }
			set {}
		}
		
		/// <summary>
		/// This property and GetBaseContainer return the same container instance. Changes made
		/// through it are seen by this sequence, and Dispose on this sequence disposes it.
		/// </summary>
		public CMMMeasPointContainer PointContainer
		{
			get
			{
				return values;
			}
		}
		
		/// <summary>
		/// Flattens the chosen properties of every slot, in row-major order, into one array for a
		/// JobResponseValues. For properties {X, Y, IJK} the width is 1+1+3 = 5, so Length 10 gives
		/// 50 doubles laid out as X, Y, I, J, K for slot 0, then slot 1, and so on. Position is
		/// neither read nor changed. An empty property list yields an empty array, and a null list
		/// throws at properties.Length.
		/// </summary>
		public JobResponseValues GetScanResponse( JobTag jobTag, CMMMeasPointPropertyId[] properties )
		{
			int count = properties.Length;

			int dimension = 0;
			for ( int i = 0; i < count; i++ )
			{
				// IJK expands to three columns and every other id to one. This width must match
				// the number of values each switch case writes, or currValue would run past or
				// fall short of the array end.
				int localDim = (properties[ i ] == CMMMeasPointPropertyId.IJK) ? 3 : 1;
				dimension += localDim;
			}

			// The size is the capacity (Length) times the per-slot width, so unfilled slots are
			// also emitted.
			double[] valuesArray = new double[ Length * dimension ];

			int currValue = 0;
			// The outer loop is over slots and the inner loop over properties, which gives each
			// slot's values as one contiguous group in the order the properties were requested.
			for ( int j = 0; j < Length; j++ )
			{
				for ( int i = 0; i < count; i++ )
				{
					switch ( properties[ i ] )
					{
					case CMMMeasPointPropertyId.X:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingCoordRaw[ 0 ];
						break;
					case CMMMeasPointPropertyId.Y:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingCoordRaw[ 1 ];
						break;
					case CMMMeasPointPropertyId.Z:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingCoordRaw[ 2 ];
						break;
					case CMMMeasPointPropertyId.R:
						valuesArray[ currValue++ ] = values.Element( j ).m_r;
						break;
					case CMMMeasPointPropertyId.I:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingDirection[ 0 ];
						break;
					case CMMMeasPointPropertyId.J:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingDirection[ 1 ];
						break;
					case CMMMeasPointPropertyId.K:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingDirection[ 2 ];
						break;
					case CMMMeasPointPropertyId.A:
						valuesArray[ currValue++ ] = values.Element( j ).m_CarrierAxis[ 0 ];
						break;
					case CMMMeasPointPropertyId.B:
						valuesArray[ currValue++ ] = values.Element( j ).m_CarrierAxis[ 1 ];
						break;
					case CMMMeasPointPropertyId.C:
						valuesArray[ currValue++ ] = values.Element( j ).m_CarrierAxis[ 2 ];
						break;
					case CMMMeasPointPropertyId.Q:
						valuesArray[ currValue++ ] = values.Element( j ).m_q;
						break;
					case CMMMeasPointPropertyId.ER:
						valuesArray[ currValue++ ] = values.Element( j ).m_er;
						break;
					case CMMMeasPointPropertyId.Fx:
						valuesArray[ currValue++ ] = values.Element( j ).m_Force[ 0 ];
						break;
					case CMMMeasPointPropertyId.Fy:
						valuesArray[ currValue++ ] = values.Element( j ).m_Force[ 1 ];
						break;
					case CMMMeasPointPropertyId.Fz:
						valuesArray[ currValue++ ] = values.Element( j ).m_Force[ 2 ];
						break;
					case CMMMeasPointPropertyId.Rx:
						valuesArray[ currValue++ ] = values.Element( j ).m_CAA_RotCalib[ 0 ];
						break;
					case CMMMeasPointPropertyId.Ry:
						valuesArray[ currValue++ ] = values.Element( j ).m_CAA_RotCalib[ 1 ];
						break;
					case CMMMeasPointPropertyId.Rz:
						valuesArray[ currValue++ ] = values.Element( j ).m_CAA_RotCalib[ 2 ];
						break;
					case CMMMeasPointPropertyId.Sx:
						valuesArray[ currValue++ ] = values.Element( j ).m_SensorAxisRaw[ 0 ];
						break;
					case CMMMeasPointPropertyId.Sy:
						valuesArray[ currValue++ ] = values.Element( j ).m_SensorAxisRaw[ 1 ];
						break;
					case CMMMeasPointPropertyId.Sz:
						valuesArray[ currValue++ ] = values.Element( j ).m_SensorAxisRaw[ 2 ];
						break;
					case CMMMeasPointPropertyId.Ax:
						valuesArray[ currValue++ ] = values.Element( j ).m_Acceleration[ 0 ];
						break;
					case CMMMeasPointPropertyId.Ay:
						valuesArray[ currValue++ ] = values.Element( j ).m_Acceleration[ 1 ];
						break;
					case CMMMeasPointPropertyId.Az:
						valuesArray[ currValue++ ] = values.Element( j ).m_Acceleration[ 2 ];
						break;
					case CMMMeasPointPropertyId.Timestamp:
						valuesArray[ currValue++ ] = values.Element( j ).m_timestamp;
						break;
					// MissedTriggers and TriggerNr are ints, widened to double so they fit the
					// single double array.
					case CMMMeasPointPropertyId.MissedTriggers:
						valuesArray[ currValue++ ] = values.Element( j ).m_missedTriggers;
						break;
					case CMMMeasPointPropertyId.TriggerNr:
						valuesArray[ currValue++ ] = values.Element( j ).m_triggerNr;
						break;
					// Writes the three direction components in a row, filling exactly the three
					// columns counted for IJK above.
					case CMMMeasPointPropertyId.IJK:
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingDirection[ 0 ];
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingDirection[ 1 ];
						valuesArray[ currValue++ ] = values.Element( j ).m_ProbingDirection[ 2 ];
						break;

					// Any property id without a case throws before a response is built, and the
					// partly filled array is discarded.
					default:
						throw new System.ArgumentException( "Unknown property id", "properties" );
					}
				}
			}

			return new JobResponseValues( jobTag, valuesArray );
		}
		public CMMMeasPointContainer GetBaseContainer()
		{
			return values;
		}

		#endregion

		#region IDisposable Member

		/// <summary>
		/// Disposes the shared container. Any later property access that reaches values.Element
		/// then depends on how the container behaves after disposal.
		/// </summary>
		public void Dispose()
		{
			values.Dispose();
		}

		#endregion

		#region private data members
		/// <summary>
		/// Set only in the constructors. All per-point properties, the file methods and
		/// GetScanResponse work on this one container.
		/// </summary>
		CMMMeasPointContainer values;

		/// <summary>
		/// Index of the slot that the per-point properties address. It starts at 0.
		/// </summary>
		private int position;	
		#endregion
	}
}
