/*
 * Tags each command parameter's kind; ParameterUtility's asserts compare against these values.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public enum CommandParameterType
	{
		Numerical,
		Symbol,
		ToolCollection,
		String,
		MethodSimple,
		MethodNumerical,
		MethodString,
		MethodVector,
		MethodMultiParam,
		XMLData
	}
}
