/*
 * Validates and unpacks the CommandParameter arrays of commands. Each Assert method checks one
 * rule on count, type, string, method name or name pattern and throws
 * BadCommandParametersException when it fails, so a handler can chain several asserts before
 * reading values. ExtractNamedParameters and GetPropertyNames treat parameters as name=value pairs
 * keyed by MethodName, and GetProperties turns method-valued parameters into Property objects. All
 * members are static, and the only state they share is the two compiled tool name regexes.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;
using System.Xml.Serialization;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ParameterUtility
	{
		#region Assert Functions

		/// <summary>
		/// Passes only for an empty array; the count asserts read Length first, so the array itself
		/// must not be null.
		/// </summary>
		public static void AssertNoParameters(CommandParameter[] existingParams)
		{
			if (existingParams.Length > 0)
				throw new BadCommandParametersException("No parameters expected.");
		}

		public static void AssertParametersExist(CommandParameter[] existingParams)
		{
			if (existingParams.Length == 0)
				throw new BadCommandParametersException("Missing parameters.");
		}

		/// <summary>
		/// Example: paramCount 2 with three parameters throws, and so does 2 with one parameter.
		/// </summary>
		public static void AssertExactParameterCount(CommandParameter[] existingParams, int paramCount)
		{
			if (paramCount != existingParams.Length)
				throw new BadCommandParametersException("Bad parameter count.");
		}

		/// <summary>
		/// Throws only when there are fewer parameters than paramCount; a minimum of 2 passes for 2
		/// or for 5 parameters.
		/// </summary>
		public static void AssertMinimumParameterCount(CommandParameter[] existingParams, int paramCount)
		{
			if (paramCount > existingParams.Length)
				throw new BadCommandParametersException("Parameter count too small.");
		}

		/// <summary>
		/// Both bounds are inclusive, so a range of 1 to 3 accepts 1, 2 or 3 parameters.
		/// </summary>
		public static void AssertParameterCountRange(CommandParameter[] existingParams, int minCount, int maxCount)
		{
			int count = existingParams.Length;
			if (count < minCount || count > maxCount)
				throw new BadCommandParametersException("Bad parameter count.");
		}

		/// <summary>
		/// Returns as soon as one alternative equals the count: alternatives (0, 2) accept 0 or 2
		/// parameters but not 1, and an empty alternatives list always throws.
		/// </summary>
		public static void AssertAlternativeParameterCount(
			CommandParameter[] existingParams, params int[] alternatives)
		{
			int count = existingParams.Length;
			foreach (int cnt in alternatives)
				if (count == cnt)
					return;
			throw new BadCommandParametersException("Bad parameter count.");
		}


		/// <summary>
		/// Checks the count first, then compares types position by position; the message names the
		/// first mismatching index.
		/// </summary>
		public static void AssertMixedParameterTypes(
			CommandParameter[] existingParams, params CommandParameterType[] expectedTypes)
		{
			int count = existingParams.Length;
			if (count != expectedTypes.Length)
				throw new BadCommandParametersException("Bad parameter count.");
			for (int i = 0; i < count; ++i)
				if (existingParams[i].ParameterType != expectedTypes[i])
					throw new BadCommandParametersException(
						string.Format("Parameter {0} has a bad type: expected {1}, encountered {2}",
						i, expectedTypes[i], existingParams[i].ParameterType));
		}

		/// <summary>
		/// Every parameter must have the same type; an empty array passes because the loop never
		/// runs.
		/// </summary>
		public static void AssertParameterType(
			CommandParameter[] existingParams, CommandParameterType expectedType)
		{
			int count = existingParams.Length;
			for (int i = 0; i < count; ++i)
				if (existingParams[i].ParameterType != expectedType)
					throw new BadCommandParametersException(
						string.Format("Parameter {0} has a bad type: expected {1}, encountered {2}", i,
						expectedType.ToString(), existingParams[i].ParameterType.ToString()));
		}

		public static void AssertParameterType(
			CommandParameter param, CommandParameterType expectedType)
		{
			if (param.ParameterType != expectedType)
				throw new BadCommandParametersException(
					"Parameter has a bad type: expected " + expectedType.ToString() +
					", encountered " + param.ParameterType.ToString());
		}

		/// <summary>
		/// Accepts any type listed in expectedTypes; the message joins their names with commas, for
		/// example "Numerical,String".
		/// </summary>
		public static void AssertParameterType(
			CommandParameter param, CommandParameterType[] expectedTypes)
		{
			if (!(new ArrayList(expectedTypes)).Contains(param.ParameterType))
				throw new BadCommandParametersException(
					"Parameter has a bad type: expected " + String.Join(",", expectedTypes) +
					", encountered " + param.ParameterType.ToString());
		}

		/// <summary>
		/// An index at or past the count is reported as a bad parameter instead of surfacing as an
		/// array index error.
		/// </summary>
		public static void AssertSingleParameterType(
			CommandParameter[] existingParams, int index, CommandParameterType expectedType)
		{
			if (index >= existingParams.Length)
				throw new BadCommandParametersException(
					string.Format("Parameter index {0} is too big: paramater count is {1}",
					index, existingParams.Length));
			if (existingParams[index].ParameterType != expectedType)
				throw new BadCommandParametersException(
					string.Format("Parameter {0} has a bad type: expected {1}, encountered {2}", index,
					expectedType.ToString(),
					existingParams[index].ParameterType.ToString()));
		}


		/// <summary>
		/// Needs one or more segments, each ending in a dot: "Rack.Sub." matches, while "Rack" and
		/// "Rack.Sub" do not.
		/// </summary>
		private static Regex regexToolCollection = new Regex(@"^(\w(\w|\d)*\.)+$");
		/// <summary>
		/// Optional dot-terminated segments followed by a non-empty last segment with no dot or
		/// double quote: "Rack.Tool1" and "Tool1" match, "Rack." does not.
		/// </summary>
		private static Regex regexToolReference = new Regex(@"^(\w(\w|\d)*\.)*[^"".]+$");

		/// <summary>
		/// A ToolCollection parameter is accepted with no pattern check, a String parameter must
		/// satisfy IsToolCollectionName, and any other type throws.
		/// </summary>
		public static void AssertParameterIsToolCollectionName(CommandParameter parameter, bool emptyAllowed)
		{
			if (parameter.ParameterType == CommandParameterType.ToolCollection)
				return;
			if (parameter.ParameterType != CommandParameterType.String)
				throw new BadCommandParametersException(
					"Parameter is not a tool collection name and even not a string.");
			if (!IsToolCollectionName(parameter.StringValue, emptyAllowed))
				throw new BadCommandParametersException(
					"Parameter string is not a tool collection name.");
		}

		public static void AssertParameterIsToolReferenceName(CommandParameter parameter)
		{
			if (parameter.ParameterType != CommandParameterType.String)
				throw new BadCommandParametersException(
					"Parameter is not a tool reference name and even not a string.");
			if (!IsToolReferenceName(parameter.StringValue))
				throw new BadCommandParametersException(
					"Parameter string is not a tool collection name.");
		}

		/// <summary>
		/// An empty name skips the regex and yields emptyAllowed; name must not be null, because
		/// Length is read first.
		/// </summary>
		public static bool IsToolCollectionName(string name, bool emptyAllowed)
		{
			if (name.Length == 0)
				return emptyAllowed;
			return regexToolCollection.Match(name).Success;
		}

		public static bool IsToolReferenceName(string name)
		{
			return regexToolReference.Match(name).Success;
		}

		/// <summary>
		/// Uses C# string equality, which is ordinal and case-sensitive.
		/// </summary>
		public static void AssertParameterString(
			CommandParameter param, string expectedString)
		{
			if (param.StringValue != expectedString)
				throw new BadCommandParametersException(
					"Parameter has a bad string value: expected " + expectedString +
					", encountered " + param.StringValue);
		}

		public static void AssertParameterMethodName(
			CommandParameter param, string expectedName)
		{
			if (param.MethodName != expectedName)
				throw new BadCommandParametersException(
					"Parameter has a bad string value: expected " + expectedName +
					", encountered " + param.MethodName);
		}

		/// <summary>
		/// Relies on each parameter's IsMethod flag instead of comparing types here.
		/// </summary>
		public static void AssertParameterMethods(CommandParameter[] existingParams)
		{
			int count = existingParams.Length;
			for (int i = 0; i < count; ++i)
				if (!existingParams[i].IsMethod)
					throw new BadCommandParametersException(
						string.Format("Parameter {0} has a bad type: expected Method, encountered {1}", i,
						existingParams[i].ParameterType.ToString()));
		}

		/// <summary>
		/// MethodSimple is the one method type rejected, so each parameter must be a method that
		/// carries a value.
		/// </summary>
		public static void AssertParameterMethodsWithValue(CommandParameter[] existingParams)
		{
			int count = existingParams.Length;
			for (int i = 0; i < count; ++i)
			{
				CommandParameterType type = existingParams[i].ParameterType;
				if (type != CommandParameterType.MethodNumerical &&
					type != CommandParameterType.MethodString &&
					type != CommandParameterType.MethodVector &&
					type != CommandParameterType.MethodMultiParam)
					throw new BadCommandParametersException(
						string.Format("Parameter {0} has a bad type: expected MethodWithValue, encountered {1}", i,
						existingParams[i].ParameterType.ToString()));
			}
		}

		public static void AssertParameterMethodType(
			CommandParameter param, CommandParameterType expectedType)
		{
			if (param.ParameterType != expectedType)
				throw new BadCommandParametersException(
					"Parameter " + param.MethodName + " has a bad type: expected " +
					expectedType.ToString() + ", encountered " + param.ParameterType.ToString());
		}

		/// <summary>
		/// Requires a MethodVector with exactly three values; two- or four-value vectors fail.
		/// </summary>
		public static void AssertCoordinate3Vector(CommandParameter param)
		{
			if (param.ParameterType != CommandParameterType.MethodVector ||
				param.VectorValueCount != 3)
				throw new BadCommandParametersException(
					"Parameter is not a coordinate vector");
		}

		#endregion

		#region Various Utility Functions

		/// <summary>
		/// Matches the symbol case-insensitively and returns the boxed enum value; Enum.Parse also
		/// accepts numeric text such as "7" even when no member has that value. Any parse failure
		/// is rethrown as BadCommandParametersException with the original message.
		/// </summary>
		public static object AssertEnumSymbolCorrectness(string enumSymbol, Type enumType)
		{
			try
			{
				return Enum.Parse(enumType, enumSymbol, true);
			}
			catch (Exception exc)
			{
				throw new BadCommandParametersException(exc.Message);
			}
		}

		/// <summary>
		/// Parses a list of CommandParameters for given parameter names. In such cases parameters are not given by
		/// their position but rather with the "names=values" syntax. Each name may be used only once, otherwise an
		/// exception is thrown. If requested parameters are missing, an exception is thrown unless allowMissing is set;
		/// if parameters that were not requested are found, an exception is thrown unless allowOther is set.
		/// 
		/// requestedParams is indexed like requestedNames; its element is null if there is no parameter with that name.
		/// otherParams holds the remaining parameters in the order of the existing parameters.
		/// With ignoreCase the names are matched without regard to case.
		/// </summary>
		public static void ExtractNamedParameters(
			CommandParameter[] existingParams, string[] requestedNames,
			bool allowMissing, bool allowOther,
			out CommandParameter[] requestedParams, out CommandParameter[] otherParams, bool ignoreCase = false)
		{
			// The comparer chosen here also governs the later lookups of requested names and the
			// rebuild of otherParams.
			Hashtable htable = ignoreCase ? new Hashtable(StringComparer.OrdinalIgnoreCase) : new Hashtable();
			foreach (CommandParameter parameter in existingParams)
			{
				// The key is MethodName, case-sensitive unless ignoreCase is set. A null MethodName
				// would make Add throw ArgumentNullException.
				if (htable.ContainsKey(parameter.MethodName))
					throw new BadCommandParametersException(
						"Parameter " + parameter.MethodName + " is used twice");
				htable.Add(parameter.MethodName, parameter);
			}

			// Each slot stays null unless its name is found, which is how allowMissing reports
			// absent names.
			requestedParams = new CommandParameter[requestedNames.Length];
			for (int i = 0; i < requestedNames.Length; ++i)
			{
				string name = requestedNames[i];
				if (htable.ContainsKey(name))
				{
					requestedParams[i] = (CommandParameter)htable[name];
					// Removing matched entries leaves only unrequested names in the table, so a
					// name repeated in requestedNames matches just once. Example: parameters a, b,
					// c and requested b, d with both flags set give requested b, null and other a,
					// c.
					htable.Remove(name);
				}
				else
					if (!allowMissing)
					throw new BadCommandParametersException("Parameter " + name + " is missing");
			}

			// Allocated before the allowOther check, so with nothing left over the result is a
			// zero-length array, not null.
			otherParams = new CommandParameter[htable.Count];
			if (htable.Count != 0)
			{
				if (!allowOther)
					throw new BadCommandParametersException("Unexpected parameters encountered");

				int index = 0;
				// Walks existingParams again instead of the hashtable so that otherParams keeps
				// the caller's order.
				foreach (CommandParameter parameter in existingParams)
					if (htable.ContainsKey(parameter.MethodName))
						otherParams[index++] = parameter;
			}
		}

		/// <summary>
		/// Returns the MethodName at each position; if reading one throws, that slot becomes an
		/// empty string and the call still completes.
		/// </summary>
		public static string[] GetPropertyNames(CommandParameter[] existingParams)
		{
			int count = existingParams.Length;
			string[] results = new string[count];
			for (int i = 0; i < count; ++i)
			{
				try
				{
					results[i] = existingParams[i].MethodName;
				}
				catch
				{
					results[i] = String.Empty;
				}
			}
			return results;
		}

		/// <summary>
		/// Converts numeric, string and vector method parameters into the matching Property type
		/// named by MethodName; a parameter of any other type leaves a null entry at its index.
		/// </summary>
		public static Property[] GetProperties(CommandParameter[] existingParams)
		{
			int count = existingParams.Length;
			Property[] results = new Property[count];
			for (int i = 0; i < count; ++i)
			{
				CommandParameter param = existingParams[i];
				switch (param.ParameterType)
				{
					case CommandParameterType.MethodNumerical:
						results[i] = new PropertyNumericValue(param.MethodName, param.NumberValue);
						break;
					case CommandParameterType.MethodString:
						results[i] = new PropertyStringValue(param.MethodName, param.StringValue);
						break;
					case CommandParameterType.MethodVector:
						results[i] = new PropertyNumericArray(param.MethodName, param.VectorValues);
						break;
				}
			}
			return results;
		}
		#endregion
	}
}
