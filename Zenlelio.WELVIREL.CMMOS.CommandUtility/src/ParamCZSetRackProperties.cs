using System;
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;
using ZMathPos = Zenlelio.WELVIREL.Math.Position;
using ZMathVec = Zenlelio.WELVIREL.Math.Vector;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Settings for the rack setup command, filled either from flow properties or from typed
    /// command parameters. Values that are not supplied stay null, except Type, which falls back to
    /// the enum's default value.
    /// </summary>
    public class ParamCZSetRackProperties : JobParameters
    {
        #region Constructors

        /// <summary>
        /// Sets no settings: Name, Component and all positions stay null and Type stays at its
        /// default.
        /// </summary>
        public ParamCZSetRackProperties(JobTag tag,
                                        ReceiveJobResponseDelegate responseDelegate)
            : base(tag,
                   responseDelegate)
        { }

        /// <summary>
        /// Konstruktor für Abarbeitung im Flow.
        /// Im Flow wird zu einem Methodenaufruf ein Property-Objekt übergeben.
        /// </summary>
        public ParamCZSetRackProperties(Property[] properties) 
			: base(null, null)
        {
            // Only the extracted array is read; properties whose names are not listed are ignored.
            Property[] ext, rest;
            Property.ExtractProperties(properties,
                                       new[]
                                       {
                                           PropIdType,
                                           PropIdName,
                                           PropIdComponent,
                                           PropIdDirection,
                                           PropIdOffset,
                                           PropIdPosAfter,
                                           PropIdPosBefore,
                                           PropIdPosOver,
                                           PropIdSafetyPos
                                       },
                                       out ext,
                                       out rest);
            // Drops null entries so that the name lookups below can read p.Name without throwing.
            ext = ext.Where(i => i != null).ToArray();

            RackComponents compType;
            // The TryParse result is ignored, so an unknown or empty type string leaves Type at
            // the enum's default value.
            Enum.TryParse(GetStringValueOfProperty(PropIdType, ext), out compType);
            Type = compType;
            // Name and Component come back as an empty string, not null, when they are absent
            // here, unlike in the command-parameter constructor.
            Name = GetStringValueOfProperty(PropIdName, ext);
            Component = GetStringValueOfProperty(PropIdComponent, ext);
            Direction = GetVectorOfProperty(PropIdDirection, ext);
            Offset = GetPositionOfProperty(PropIdOffset, ext);
            PosAfter = GetPositionOfProperty(PropIdPosAfter, ext);
            PosBefore = GetPositionOfProperty(PropIdPosBefore, ext);
            PosOver = GetPositionOfProperty(PropIdPosOver, ext);
            SafetyPos = GetPositionOfProperty(PropIdSafetyPos, ext);
        }

        /// <summary>
        /// Returns an empty string when the property is absent or holds no string value. With
        /// duplicate names, the first match wins.
        /// </summary>
        private string GetStringValueOfProperty(string name, Property[] properties)
        {
            string result = string.Empty;
            Property property = properties.FirstOrDefault(p => p.Name == name);
            if (property is PropertyStringValue)
            {
                result = (property as PropertyStringValue).StringValue;
            }
            return result;
        }
        /// <summary>
        /// Returns null when the property is absent or is not a numeric array.
        /// </summary>
        private ZMathPos GetPositionOfProperty(string name, Property[] properties)
        {
            ZMathPos result = null;
            Property property = properties.FirstOrDefault(p => p.Name == name);
            if (property is PropertyNumericArray)
            {
                result = new ZMathPos((property as PropertyNumericArray).ValueArray);
            }
            return result;
        }
		/// <summary>
		/// Same as GetPositionOfProperty, except that it builds a direction vector instead of a
		/// position.
		/// </summary>
		private ZMathVec GetVectorOfProperty(string name, Property[] properties)
		{
			ZMathVec result = null;
			Property property = properties.FirstOrDefault(p => p.Name == name);
			if (property is PropertyNumericArray)
			{
				result = new ZMathVec((property as PropertyNumericArray).ValueArray);
			}
			return result;
		}

        /// <summary>
        /// Konstruktor für  MICAR-Aufruf.
        /// </summary>
        public ParamCZSetRackProperties(JobTag tag,
                                        ReceiveJobResponseDelegate responseDelegate,
                                        CommandParameter[] parameters)
            : base(tag,
                   responseDelegate)
        {
            // At least three parameters must be passed before the named ones are extracted.
            ParameterUtility.AssertMinimumParameterCount(parameters,
                                                         3);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);
            CommandParameter[] ext, rest;
            ParameterUtility.ExtractNamedParameters(parameters,
                                                    new[]
                                                    {
                                                        PropIdType,
                                                        PropIdName,
                                                        PropIdComponent,
                                                        PropIdDirection,
                                                        PropIdOffset,
                                                        PropIdPosAfter,
                                                        PropIdPosBefore,
                                                        PropIdPosOver,
                                                        PropIdSafetyPos
                                                    },
                                                    true,
                                                    true,
                                                    out ext,
                                                    out rest);

            // The indexes follow the order of the id array above. Entries 3 to 9 may be null,
            // while the first two are used without a null check.
            CommandParameter Param1 = ext[0];
            CommandParameter Param2 = ext[1];
            CommandParameter Param3 = ext[2];
            CommandParameter Param4 = ext[3];
            CommandParameter Param5 = ext[4];
            CommandParameter Param6 = ext[5];
            CommandParameter Param7 = ext[6];
            CommandParameter Param8 = ext[7];
            CommandParameter Param9 = ext[8];
            ParameterUtility.AssertParameterType(Param1,
                                                 CommandParameterType.MethodString);
            RackComponents type;
            // As in the flow constructor, an unparsable type string silently yields the enum's
            // default value.
            Enum.TryParse(Param1.StringValue, out type);
            Type = type;
            ParameterUtility.AssertParameterType(Param2,
                                                 CommandParameterType.MethodString);
            Name = Param2.StringValue;
            if (Param3 != null)
            {
                ParameterUtility.AssertParameterType(Param3,
                                                     CommandParameterType.MethodString);
                // Component stays null when Param3 is absent.
                Component = Param3.StringValue;
            }
            if (Param4 != null)
            {
                ParameterUtility.AssertParameterType(Param4,
                                                     CommandParameterType.MethodVector);
				// Direction is the only MethodVector parameter that becomes a vector; the others
				// become positions.
				Direction = new ZMathVec(Param4.VectorValues);
            }
            if (Param5 != null)
            {
                ParameterUtility.AssertParameterType(Param5,
                                                     CommandParameterType.MethodVector);
                Offset = new ZMathPos(Param5.VectorValues);
            }
            if (Param6 != null)
            {
                ParameterUtility.AssertParameterType(Param6,
                                                     CommandParameterType.MethodVector);
                PosAfter = new ZMathPos(Param6.VectorValues);
            }
            if (Param7 != null)
            {
                ParameterUtility.AssertParameterType(Param7,
                                                     CommandParameterType.MethodVector);
                PosBefore = new ZMathPos(Param7.VectorValues);
            }
            if (Param8 != null)
            {
                ParameterUtility.AssertParameterType(Param8,
                                                     CommandParameterType.MethodVector);
                PosOver = new ZMathPos(Param8.VectorValues);
            }
            if (Param9 != null)
            {
                ParameterUtility.AssertParameterType(Param9,
                                                     CommandParameterType.MethodVector);
                SafetyPos = new ZMathPos(Param9.VectorValues);
            }
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// These names are the keys for both flow properties and command parameters, so renaming
        /// one changes the input name that is accepted.
        /// </summary>
        public const string PropIdType = "Type";
        public const string PropIdName = "Name";
        public const string PropIdComponent = "Component";
        public const string PropIdDirection = "Direction";
        public const string PropIdOffset = "Offset";
        public const string PropIdPosAfter = "PosAfter";
        public const string PropIdPosBefore = "PosBefore";
        public const string PropIdPosOver = "PosOver";
        public const string PropIdSafetyPos = "SafetyPos";

        #endregion

        #region Properties - Public

        public string Name { get; }
        public RackComponents Type { get; }
        public string Component { get; }
        public ZMathVec Direction { get; }
        public ZMathPos Offset { get; }
        public ZMathPos PosAfter { get; }
        public ZMathPos PosBefore { get; }
        public ZMathPos PosOver { get; }
        public ZMathPos SafetyPos { get; }

        #endregion
    }
}
