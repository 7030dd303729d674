using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using System;
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Carries a temporary configuration property as a key, a serialized value and a type name.
    /// </summary>
    public class ParamCZSetTempConfProp : JobParameters
    {
        private string keyName;
        private string stringValue;
        private string valueType;

        public ParamCZSetTempConfProp(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string keyName,string stringValue,string valueType)
            : base(tag, responseDelegate)
        {
            this.keyName = keyName;
            this.stringValue = stringValue;
            this.valueType = valueType;
        }

        public ParamCZSetTempConfProp(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            // This takes exactly three String parameters in the order key, value, type name.
            ParameterUtility.AssertExactParameterCount(parameters, 3);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);
            keyName = parameters[0].StringValue;
            stringValue = parameters[1].StringValue;
            valueType = parameters[2].StringValue;
            
        }
        /// <summary>
        /// Gets the value in serialized form
        /// </summary>
        public string Value
        {
            get { return stringValue; }
        }

        public string ValueType
        {
            get { return valueType; }
        }

        /// <summary>
        /// Gets the Value in the Type of Parameter ValueType
        /// <remarks>The static method Convert.ChangeType(...) is used so refer to it for all the
        /// converting peculiarities.
        /// Make sure that ValueType is type of: Bool, Int32, UInt32, Int64 ,UInt24, String or Double
        /// </remarks>
        /// </summary>
        public Object ConvertedValue
        {
            // Type.GetType returns null for a name it cannot resolve, and then ChangeType throws;
            // conversion happens on every read and is not cached.
            get { return Convert.ChangeType(stringValue, Type.GetType(valueType)); }
        }

        public string Key
        {
            get { return keyName; }
        }
    }
}
