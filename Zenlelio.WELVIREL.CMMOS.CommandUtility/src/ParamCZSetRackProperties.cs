/*
 * Builds a set of rack settings from one of two input forms: a type, a name, a component, one
 * direction vector and five positions. The flow constructor takes loose Property objects and picks
 * out those whose names match the PropId constants. It reads each through three private helpers,
 * which fall back to an empty string or null when a property is missing or of another kind. The
 * command constructor takes CommandParameter values, checks count and types through
 * ParameterUtility, and reads nine extracted slots by index. Both paths end with the same get-only
 * properties, so nothing changes after construction.
 */
using System;
using System.Linq;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;
using ZMathPos = Zenlelio.WELVIREL.Math.Position;
using ZMathVec = Zenlelio.WELVIREL.Math.Vector;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZSetRackProperties : JobParameters
    {
        #region Constructors

        /// <summary>
        /// This constructor sets no rack values, so Type keeps the enum default and every string,
        /// vector and position stays null.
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
            Property[] ext, rest;
            // Only ext is read afterwards, and the helpers search it by name, so its order does
            // not matter on this path.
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
            // Removing null entries keeps the name lookups in the helpers from dereferencing a
            // null element, which would throw.
            ext = ext.Where(i => i != null).ToArray();

            RackComponents compType;
            // The TryParse result is ignored: a missing Type makes the helper return an empty
            // string, the parse fails, and compType holds the enum default.
            Enum.TryParse(GetStringValueOfProperty(PropIdType, ext), out compType);
            Type = compType;
            Name = GetStringValueOfProperty(PropIdName, ext);
            // Unlike the command constructor, a missing component here yields an empty string
            // rather than null.
            Component = GetStringValueOfProperty(PropIdComponent, ext);
            // Direction becomes a vector while the other five become positions, though all six
            // come from the same numeric-array kind of property.
            Direction = GetVectorOfProperty(PropIdDirection, ext);
            Offset = GetPositionOfProperty(PropIdOffset, ext);
            PosAfter = GetPositionOfProperty(PropIdPosAfter, ext);
            PosBefore = GetPositionOfProperty(PropIdPosBefore, ext);
            PosOver = GetPositionOfProperty(PropIdPosOver, ext);
            SafetyPos = GetPositionOfProperty(PropIdSafetyPos, ext);
        }

        /// <summary>
        /// Returns the value of the first property whose name matches exactly, with case counted; a
        /// missing property or one of another kind gives string.Empty.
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
        /// Uses the same lookup as the string helper but returns null when the property is absent
        /// or not a numeric array, so callers must null-check Offset and the positions.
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
		/// Mirrors the position helper but wraps the numeric array in a vector instead.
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
            // Fewer than three parameters fails here, before any extraction takes place.
            ParameterUtility.AssertMinimumParameterCount(parameters,
                                                         3);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);
            CommandParameter[] ext, rest;
            // The order of this name array fixes the slot order in ext, and the index reads below
            // depend on it; reordering the names requires renumbering those indices.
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

            // ext[i] matches the i-th name above, so for example ext[3] is Direction; only slots 2
            // to 8 are null-checked before use.
            CommandParameter typeParam = ext[0];
            CommandParameter nameParam = ext[1];
            CommandParameter componentParam = ext[2];
            CommandParameter directionParam = ext[3];
            CommandParameter offsetParam = ext[4];
            CommandParameter posAfterParam = ext[5];
            CommandParameter posBeforeParam = ext[6];
            CommandParameter posOverParam = ext[7];
            CommandParameter safetyPosParam = ext[8];
            // Type and Name are asserted without a null check, so this path treats them as
            // mandatory.
            ParameterUtility.AssertParameterType(typeParam,
                                                 CommandParameterType.MethodString);
            RackComponents type;
            // An unknown type string leaves type at the enum default, just as in the flow
            // constructor.
            Enum.TryParse(typeParam.StringValue, out type);
            Type = type;
            ParameterUtility.AssertParameterType(nameParam,
                                                 CommandParameterType.MethodString);
            Name = nameParam.StringValue;
            // Keeping Component null here when it is absent differs from the flow path, which
            // stores an empty string.
            if (componentParam != null)
            {
                ParameterUtility.AssertParameterType(componentParam,
                                                     CommandParameterType.MethodString);
                // Component stays null when componentParam is absent.
                Component = componentParam.StringValue;
            }
            // Each optional vector parameter is type-checked only when present; an absent one
            // leaves its property null.
            if (directionParam != null)
            {
                ParameterUtility.AssertParameterType(directionParam,
                                                     CommandParameterType.MethodVector);
				// Direction alone is built as a vector; the same VectorValues form positions in
				// the blocks below.
				Direction = new ZMathVec(directionParam.VectorValues);
            }
            if (offsetParam != null)
            {
                ParameterUtility.AssertParameterType(offsetParam,
                                                     CommandParameterType.MethodVector);
                Offset = new ZMathPos(offsetParam.VectorValues);
            }
            if (posAfterParam != null)
            {
                ParameterUtility.AssertParameterType(posAfterParam,
                                                     CommandParameterType.MethodVector);
                PosAfter = new ZMathPos(posAfterParam.VectorValues);
            }
            if (posBeforeParam != null)
            {
                ParameterUtility.AssertParameterType(posBeforeParam,
                                                     CommandParameterType.MethodVector);
                PosBefore = new ZMathPos(posBeforeParam.VectorValues);
            }
            if (posOverParam != null)
            {
                ParameterUtility.AssertParameterType(posOverParam,
                                                     CommandParameterType.MethodVector);
                PosOver = new ZMathPos(posOverParam.VectorValues);
            }
            if (safetyPosParam != null)
            {
                ParameterUtility.AssertParameterType(safetyPosParam,
                                                     CommandParameterType.MethodVector);
                // SafetyPos is the last slot, ext[8], and matches the ninth name in the extraction
                // array.
                SafetyPos = new ZMathPos(safetyPosParam.VectorValues);
            }
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// Each name serves both as a property name on the flow path and as a parameter name on the
        /// command path.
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

        /// <summary>
        /// On the flow path a missing Name becomes an empty string; the command path asserts it is
        /// present.
        /// </summary>
        public string Name { get; }
        public RackComponents Type { get; }
        public string Component { get; }
        /// <summary>
        /// Direction and the five positions are null whenever they were not supplied, in both
        /// reading constructors.
        /// </summary>
        public ZMathVec Direction { get; }
        public ZMathPos Offset { get; }
        public ZMathPos PosAfter { get; }
        public ZMathPos PosBefore { get; }
        public ZMathPos PosOver { get; }
        public ZMathPos SafetyPos { get; }

        #endregion
    }
}
