/*
 * CMMMeasPoint holds one measured point: nearly all numeric data lives in a single
 * CMMMeasPointValues object, and each property maps to one field or one array element of it, so
 * several properties can share storage. The raw CMM string and the logging flag are kept outside
 * that object and copied separately by Clone. The two GetPropertiesResponse overloads turn the
 * stored values into DME job responses. One reports a caller-chosen list of property ids in order;
 * the other reports a fixed coordinate and tool-axis set, skipping entries equal to -999. Both
 * return an event-tagged response only when an event name is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenlelio.WELVIREL.Math;
using Zenlelio.WELVIREL.MUMCPP.MeasPointContainer;

using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// A simple Value Object for passing MeasPoint tyoe data with properties
    /// </summary>
    public class CMMMeasPoint : ICMMMeasPoint, ICloneable
    {
        /// <summary>
        /// Kept outside values, so Clone copies this reference by hand rather than through
        /// CMMMeasPointValues.Clone.
        /// </summary>
        private string cmmRawData;
        /// <summary>
        /// Created inline so properties never meet a null values object. Array-backed properties
        /// use indices 0 to 2, so each array needs at least three elements or an
        /// IndexOutOfRangeException follows.
        /// </summary>
        private CMMMeasPointValues values = new CMMMeasPointValues();
        /// <summary>
        /// Defaults to true and is not part of values, so Clone copies it explicitly.
        /// </summary>
        private bool logMe = true;

        /// <summary>
        /// A new point starts valid; every other value keeps whatever CMMMeasPointValues sets up
        /// itself.
        /// </summary>
        public CMMMeasPoint()
        {
            this.values.m_isValid = true;
        }

        #region ICloneable Members

        /// <summary>
        /// The object initializer runs after the parameterless constructor, so the fresh values it
        /// built (with m_isValid true) is replaced by the copy from this.values.Clone(). The
        /// clone's IsValid therefore follows the source, not the constructor.
        /// </summary>
        public object Clone()
        {
            return new CMMMeasPoint()
                       {
                           values = (CMMMeasPointValues)this.values.Clone(),
                           cmmRawData = this.cmmRawData,
                           logMe = this.logMe
                       };
        }

        #endregion

        #region ICMMMeasPoint Members

        /// <summary>
        /// Stored in values rather than here, so it travels with values through Clone.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return this.values.m_isValid;
            }
            set
            {
                this.values.m_isValid = value;
            }
        }

        public AxisAvailable AvailableAxis
        {
            get { return values.m_AxisAvailable; }
            set { values.m_AxisAvailable = value; }
        }

        public MeasPointKind KindOfMeasPoint
        {
            get { return values.m_MeasPointKind; }
            set { values.m_MeasPointKind = value; }
        }
        /// <summary>
        /// DMEGet is applied without a control property name, so its ControlPropertyName is null
        /// and IsControlled is false. X, Y and Z read m_ProbingCoordRaw, the same storage as
        /// XYZVector and XYZPosition.
        /// </summary>
        [DMEGet]
        public double X
        {
            get { return values.m_ProbingCoordRaw[0]; }
            set { values.m_ProbingCoordRaw[0] = value; }
        }

        [DMEGet]
        public double Y
        {
            get { return values.m_ProbingCoordRaw[1]; }
            set { values.m_ProbingCoordRaw[1] = value; }
        }

        [DMEGet]
        public double Z
        {
            get { return values.m_ProbingCoordRaw[2]; }
            set { values.m_ProbingCoordRaw[2] = value; }
        }

        /// <summary>
        /// XCorr, YCorr and ZCorr read m_ProbingCoordCorrected and carry no DMEGet attribute,
        /// unlike X, Y and Z.
        /// </summary>
        public double XCorr
        {
            get { return values.m_ProbingCoordCorrected[0]; }
            set { values.m_ProbingCoordCorrected[0] = value; }
        }

        public double YCorr
        {
            get { return values.m_ProbingCoordCorrected[1]; }
            set { values.m_ProbingCoordCorrected[1] = value; }
        }

        public double ZCorr
        {
            get { return values.m_ProbingCoordCorrected[2]; }
            set { values.m_ProbingCoordCorrected[2] = value; }
        }
        /// <summary>
        /// ToString appends this value only when it is not NaN.
        /// </summary>
        [DMEGet]
        public double R
        {
            get { return values.m_r; }
            set { values.m_r = value; }
        }
        /// <summary>
        /// I, J and K share m_ProbingDirection with IJK and IJKVector, so writing any one of them
        /// changes the others.
        /// </summary>
        [DMEGet]
        public double I
        {
            get { return values.m_ProbingDirection[0]; }
            set { values.m_ProbingDirection[0] = value; }
        }
        [DMEGet]
        public double J
        {
            get { return values.m_ProbingDirection[1]; }
            set { values.m_ProbingDirection[1] = value; }
        }
        [DMEGet]
        public double K
        {
            get { return values.m_ProbingDirection[2]; }
            set { values.m_ProbingDirection[2] = value; }
        }
        /// <summary>
        /// A, B and C read m_CarrierAxis. In both GetPropertiesResponse overloads these values are
        /// reported under the names "Tool.A", "Tool.B" and "Tool.C", not "A", "B" and "C".
        /// </summary>
        [DMEGet]
        public double A
        {
            get { return values.m_CarrierAxis[0]; }
            set { values.m_CarrierAxis[0] = value; }
        }
        [DMEGet]
        public double B
        {
            get { return values.m_CarrierAxis[1]; }
            set { values.m_CarrierAxis[1] = value; }
        }
        [DMEGet]
        public double C
        {
            get { return values.m_CarrierAxis[2]; }
            set { values.m_CarrierAxis[2] = value; }
        }
        [DMEGet]
        public double Q
        {
            get { return values.m_q; }
            set { values.m_q = value; }
        }
        [DMEGet]
        public double ER
        {
            get { return values.m_er; }
            set { values.m_er = value; }
        }
        [DMEGet]
        public double Fx
        {
            get { return values.m_Force[0]; }
            set { values.m_Force[0] = value; }
        }
        [DMEGet]
        public double Fy
        {
            get { return values.m_Force[1]; }
            set { values.m_Force[1] = value; }
        }
        [DMEGet]
        public double Fz
        {
            get { return values.m_Force[2]; }
            set { values.m_Force[2] = value; }
        }
        /// <summary>
        /// Rx, Ry and Rz read m_CAA_RotCalib.
        /// </summary>
        [DMEGet]
        public double Rx
        {
            get { return values.m_CAA_RotCalib[0]; }
            set { values.m_CAA_RotCalib[0] = value; }
        }
        [DMEGet]
        public double Ry
        {
            get { return values.m_CAA_RotCalib[1]; }
            set { values.m_CAA_RotCalib[1] = value; }
        }
        [DMEGet]
        public double Rz
        {
            get { return values.m_CAA_RotCalib[2]; }
            set { values.m_CAA_RotCalib[2] = value; }
        }
        [DMEGet]
        public double Sx
        {
            get { return values.m_SensorAxisRaw[0]; }
            set { values.m_SensorAxisRaw[0] = value; }
        }
        [DMEGet]
        public double Sy
        {
            get { return values.m_SensorAxisRaw[1]; }
            set { values.m_SensorAxisRaw[1] = value; }
        }
        [DMEGet]
        public double Sz
        {
            get { return values.m_SensorAxisRaw[2]; }
            set { values.m_SensorAxisRaw[2] = value; }
        }
        /// <summary>
        /// The Lin and Corr sensor-axis properties carry no DMEGet attribute and are never reported
        /// by GetPropertiesResponse.
        /// </summary>
        public double SxLin
        {
            get { return values.m_SensorAxisLin[0]; }
            set { values.m_SensorAxisLin[0] = value; }
        }
        public double SyLin
        {
            get { return values.m_SensorAxisLin[1]; }
            set { values.m_SensorAxisLin[1] = value; }
        }
        public double SzLin
        {
            get { return values.m_SensorAxisLin[2]; }
            set { values.m_SensorAxisLin[2] = value; }
        }
        public double SxCorr
        {
            get { return values.m_SensorAxisCorrected[0]; }
            set { values.m_SensorAxisCorrected[0] = value; }
        }
        public double SyCorr
        {
            get { return values.m_SensorAxisCorrected[1]; }
            set { values.m_SensorAxisCorrected[1] = value; }
        }
        public double SzCorr
        {
            get { return values.m_SensorAxisCorrected[2]; }
            set { values.m_SensorAxisCorrected[2] = value; }
        }
        [DMEGet]
        public double Ax
        {
            get { return values.m_Acceleration[0]; }
            set { values.m_Acceleration[0] = value; }
        }
        [DMEGet]
        public double Ay
        {
            get { return values.m_Acceleration[1]; }
            set { values.m_Acceleration[1] = value; }
        }
        [DMEGet]
        public double Az
        {
            get { return values.m_Acceleration[2]; }
            set { values.m_Acceleration[2] = value; }
        }
        [DMEGet]
        public double Timestamp
        {
            get { return values.m_timestamp; }
            set { values.m_timestamp = value; }
        }
        /// <summary>
        /// These two integer fields are passed to PropertyNumericValue in the id-based
        /// GetPropertiesResponse.
        /// </summary>
        [DMEGet]
        public int MissedTriggers
        {
            get { return values.m_missedTriggers; }
            set { values.m_missedTriggers = value; }
        }
        [DMEGet]
        public int TriggerNr
        {
            get { return values.m_triggerNr; }
            set { values.m_triggerNr = value; }
        }
        /// <summary>
        /// Each read builds a new DMEIJK from the three direction elements, so changes made to the
        /// returned object only reach this point if it is assigned back through the setter.
        /// </summary>
        [DMEGet]
        public DMEIJK IJK
        {
            get
            {
                return new DMEIJK(values.m_ProbingDirection[0], values.m_ProbingDirection[1], values.m_ProbingDirection[2]);
            }
            set
            {
                values.m_ProbingDirection[0] = value.i;
                values.m_ProbingDirection[1] = value.j;
                values.m_ProbingDirection[2] = value.k;
            }
        }
        /// <summary>
        /// Each read builds a new Vector from m_ProbingCoordRaw, so it is a snapshot. The setter
        /// writes the three components straight back into the same storage as X, Y and Z.
        /// </summary>
        public Vector XYZVector
        {
            get { return new Vector(values.m_ProbingCoordRaw[0], values.m_ProbingCoordRaw[1], values.m_ProbingCoordRaw[2]); }
            set
            {
                values.m_ProbingCoordRaw[0] = value.X;
                values.m_ProbingCoordRaw[1] = value.Y;
                values.m_ProbingCoordRaw[2] = value.Z;
            }
        }
	    /// <summary>
	    /// Velocity has no scalar X/Y/Z accessors; this Vector property is its only way in and out.
	    /// </summary>
	    public Vector V
	    {
		    get { return new Vector(values.m_Velocity[0], values.m_Velocity[1], values.m_Velocity[2]); }
		    set
		    {
                values.m_Velocity[0] = value.X;
                values.m_Velocity[1] = value.Y;
                values.m_Velocity[2] = value.Z;
            }

	    }
        /// <summary>
        /// A second view of the same m_ProbingCoordRaw elements as X, Y, Z and XYZVector, typed as
        /// a Position.
        /// </summary>
        public Position XYZPosition
        {
            get { return new Position(values.m_ProbingCoordRaw[0], values.m_ProbingCoordRaw[1], values.m_ProbingCoordRaw[2]); }
            set
            {
                values.m_ProbingCoordRaw[0] = value.X;
                values.m_ProbingCoordRaw[1] = value.Y;
                values.m_ProbingCoordRaw[2] = value.Z;
            }
        }
        public Vector IJKVector
        {
            get { return new Vector(values.m_ProbingDirection[0], values.m_ProbingDirection[1], values.m_ProbingDirection[2]); }
            set
            {
                values.m_ProbingDirection[0] = value.X;
                values.m_ProbingDirection[1] = value.Y;
                values.m_ProbingDirection[2] = value.Z;
            }
        }
        /// <summary>
        /// Returns the array reference held in values, so element changes by the caller show up in
        /// this point.
        /// </summary>
        public string[] CustomData
        {
            get { return values.customData; }
            set { values.customData = value; }
            
        }
        /// <summary>
        /// Not part of values; the only copy of this string is taken in Clone.
        /// </summary>
        public string CMMRawData
        {
            get { return cmmRawData; }
            set { cmmRawData = value; }
        }

        public bool LogMe
        {
            get { return logMe; }
            set { logMe = value; }
        }

        /// <summary>
        /// Example: X=1, Y=2, Z=3, I=0, J=0, K=1 with R=NaN gives "MeasPoint: (1,2,3), (0,0,1)";
        /// with R=2.5 it gives "..., (0,0,1), 2.5". Numbers are formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            string text = string.Format("MeasPoint: ({0},{1},{2}), ({3},{4},{5})", X, Y, Z, I, J, K);
            if (!double.IsNaN(R)) text += string.Format(", {0}", R);
            return text;
        }

        #endregion


        /// <summary>
        /// Builds an array parallel to properties, so entry i answers properties[i] and duplicates
        /// are reported twice. An empty list yields an empty response. A null list throws at
        /// properties.Length. Any id without a case throws ArgumentException before anything is
        /// returned.
        /// </summary>
        public JobResponseData GetPropertiesResponse(JobTag jobTag, CMMMeasPointPropertyId[] properties, string eventName)
        {
            Zenlelio.WELVIREL.CMMOS.DMEInterface.Property[] responseProperties = new Zenlelio.WELVIREL.CMMOS.DMEInterface.Property[properties.Length];

            for (int i = 0; i < properties.Length; ++i)
            {
                // Each reported name is the enum member's name, except for A, B and C, which use
                // the fixed "Tool." names below.
                string name = properties[i].ToString();

                switch (properties[i])
                {
                    case CMMMeasPointPropertyId.X:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingCoordRaw[0]); break;
                    case CMMMeasPointPropertyId.Y:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingCoordRaw[1]); break;
                    case CMMMeasPointPropertyId.Z:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingCoordRaw[2]); break;
                    // XRaw, YRaw and ZRaw read m_ProbingCoordCorrected, while X, Y and Z read
                    // m_ProbingCoordRaw.
                    case CMMMeasPointPropertyId.XRaw:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingCoordCorrected[0]); break;
                    case CMMMeasPointPropertyId.YRaw:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingCoordCorrected[1]); break;
                    case CMMMeasPointPropertyId.ZRaw:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingCoordCorrected[2]); break;
                    case CMMMeasPointPropertyId.R:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_r); break;
                    case CMMMeasPointPropertyId.I:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingDirection[0]); break;
                    case CMMMeasPointPropertyId.J:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingDirection[1]); break;
                    case CMMMeasPointPropertyId.K:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_ProbingDirection[2]); break;
                    case CMMMeasPointPropertyId.A:
                        responseProperties[i] = new PropertyNumericValue("Tool.A", values.m_CarrierAxis[0]); break;
                    case CMMMeasPointPropertyId.B:
                        responseProperties[i] = new PropertyNumericValue("Tool.B", values.m_CarrierAxis[1]); break;
                    case CMMMeasPointPropertyId.C:
                        responseProperties[i] = new PropertyNumericValue("Tool.C", values.m_CarrierAxis[2]); break;
                    case CMMMeasPointPropertyId.Q:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_q); break;
                    case CMMMeasPointPropertyId.ER:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_er); break;
                    case CMMMeasPointPropertyId.Fx:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_Force[0]); break;
                    case CMMMeasPointPropertyId.Fy:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_Force[1]); break;
                    case CMMMeasPointPropertyId.Fz:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_Force[2]); break;
                    case CMMMeasPointPropertyId.Rx:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_CAA_RotCalib[0]); break;
                    case CMMMeasPointPropertyId.Ry:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_CAA_RotCalib[1]); break;
                    case CMMMeasPointPropertyId.Rz:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_CAA_RotCalib[2]); break;
                    case CMMMeasPointPropertyId.Sx:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_SensorAxisRaw[0]); break;
                    case CMMMeasPointPropertyId.Sy:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_SensorAxisRaw[1]); break;
                    case CMMMeasPointPropertyId.Sz:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_SensorAxisRaw[2]); break;
                    case CMMMeasPointPropertyId.Ax:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_Acceleration[0]); break;
                    case CMMMeasPointPropertyId.Ay:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_Acceleration[1]); break;
                    case CMMMeasPointPropertyId.Az:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_Acceleration[2]); break;
                    case CMMMeasPointPropertyId.Timestamp:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_timestamp); break;
                    // These two ints are passed to PropertyNumericValue in the same way as the
                    // double fields.
                    case CMMMeasPointPropertyId.MissedTriggers:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_missedTriggers); break;
                    case CMMMeasPointPropertyId.TriggerNr:
                        responseProperties[i] = new PropertyNumericValue(name, values.m_triggerNr); break;
                    // IJK is the only id reported as an array. It yields a PropertyNumericArray of
                    // the three direction components, not three separate values.
                    case CMMMeasPointPropertyId.IJK:
                        responseProperties[i] = new PropertyNumericArray(name, new double[] { values.m_ProbingDirection[0], values.m_ProbingDirection[1], values.m_ProbingDirection[2] }); break;
                    default:
                        throw new ArgumentException("Unknown property id", "properties");
                }
            }
            // Null and empty event names both produce the plain properties response; any other
            // name produces the event variant carrying that name.
            if (eventName == null || eventName == string.Empty)
                return new JobResponseProperties(jobTag, responseProperties);
            return new JobResponseEventProperties(jobTag, eventName, responseProperties);
        }
        /// <summary>
        /// Reports a fixed set in fixed order: X, Y, Z, then Tool.A, Tool.B and Tool.C. Any value
        /// exactly equal to -999 is left out. Example: X=10, Y=-999, Z=5 and all three carrier axes
        /// at -999 gives just X=10 and Z=5. If all six equal -999, the response carries an empty
        /// array.
        /// </summary>
        public JobResponseData GetPropertiesResponse(JobTag jobTag, string eventName)
        {
            Zenlelio.WELVIREL.CMMOS.DMEInterface.Property[] responseProperties = null;
            List<PropertyNumericValue> ListresponseProperties = new List<PropertyNumericValue>();

            // The test is exact double equality, so a value such as -999.0001 is still reported.
            double tval = values.m_ProbingCoordRaw[0];
            if (tval != -999) ListresponseProperties.Add(new PropertyNumericValue(CMMMeasPointPropertyId.X.ToString(), tval));
            tval = values.m_ProbingCoordRaw[1];
            // this.Y reads the same element just stored in tval, so the reported value matches the
            // one tested.
            if (tval != -999) ListresponseProperties.Add(new PropertyNumericValue(CMMMeasPointPropertyId.Y.ToString(), this.Y));
            tval = values.m_ProbingCoordRaw[2];
            if (tval != -999) ListresponseProperties.Add(new PropertyNumericValue(CMMMeasPointPropertyId.Z.ToString(), tval));


            // Carrier-axis values are reported under the fixed names "Tool.A", "Tool.B" and
            // "Tool.C", matching the id-based overload.
            tval = values.m_CarrierAxis[0];
            if (tval != -999) ListresponseProperties.Add(new PropertyNumericValue("Tool.A", tval));
            tval = values.m_CarrierAxis[1];
            if (tval != -999) ListresponseProperties.Add(new PropertyNumericValue("Tool.B", tval));
            tval = values.m_CarrierAxis[2];
            if (tval != -999) ListresponseProperties.Add(new PropertyNumericValue("Tool.C", tval));

            responseProperties = ListresponseProperties.ToArray();

            // Same rule as the other overload: a null or empty event name gives the plain
            // response, any other name gives the event response.
            if (eventName == null || eventName == string.Empty)
                return new JobResponseProperties(jobTag, responseProperties);
            return new JobResponseEventProperties(jobTag, eventName, responseProperties);
        }
    }

}
