/*
 * Represents one parsed command argument as an immutable record: a ParameterType tag, an optional
 * method name and one payload chosen by the constructor used. The first constructor takes the type
 * from the caller and fills the number and string slots. The vector and multi-parameter
 * constructors fix the type themselves and leave the other slots at null or 0. Param classes such
 * as ParamBool check the argument count, then read StringValue or NumberValue by position.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class CommandParameter
    {
        private readonly CommandParameterType parameterType;
        private readonly string methodName;
        private readonly double numberValue;
        private readonly string stringValue;
        private readonly double[] vectorValues;
        private readonly CommandParameter[] parameters;

        public CommandParameter(CommandParameterType parameterType, string methodName, double numberValue, string stringValue)
        {
            this.parameterType = parameterType;
            this.methodName = methodName;
            this.numberValue = numberValue;
            this.stringValue = stringValue;
        }

        public CommandParameter(string methodName, double[] vectorValues)
        {
            this.parameterType = CommandParameterType.MethodVector;
            this.methodName = methodName;
            this.vectorValues = vectorValues;
        }

        public CommandParameter(string methodName, CommandParameter[] parameters)
        {
            this.parameterType = CommandParameterType.MethodMultiParam;
            this.methodName = methodName;
            this.parameters = parameters;
        }

        public CommandParameterType ParameterType
        {
            get { return parameterType; }
        }

        public string MethodName
        {
            get { return methodName; }
        }

        public double NumberValue
        {
            get { return numberValue; }
        }

        public double[] VectorValues
        {
            get { return vectorValues; }
        }

        /// <summary>
        /// Reads Length directly, so it only works on instances built by the vector constructor;
        /// for the other constructors vectorValues is null.
        /// </summary>
        public int VectorValueCount
        {
            get { return vectorValues.Length; }
        }

        public string StringValue
        {
            get { return stringValue; }
        }

        public CommandParameter[] Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// True for the five Method kinds; every other kind, such as Symbol, yields false.
        /// </summary>
        public bool IsMethod
        {
            get
            {
                return parameterType == CommandParameterType.MethodSimple ||
                    parameterType == CommandParameterType.MethodNumerical ||
                    parameterType == CommandParameterType.MethodVector ||
                    parameterType == CommandParameterType.MethodString ||
                    parameterType == CommandParameterType.MethodMultiParam;
            }
        }
    }
}
