/*
 * Holds the argument objects for command jobs. Each class derives from JobParameters, passes the
 * job tag and response delegate to its base, and exposes its arguments through read-only
 * properties. Most classes have two constructors. One takes already typed values. The other takes
 * the raw CommandParameter array, checks its count and types through ParameterUtility, and only
 * then copies the values by position. The tool-creation class has the most involved parsing: its
 * layout has a variable-length middle and optional trailing numbers, and it allows some fields to
 * be changed after construction. The rack-property class reads named method-style parameters
 * rather than positional ones.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
    {
        using Zenlelio.WELVIREL.CMMOS.CMMConfiguration;
        using Zenlelio.WELVIREL.CMMOS.DMEInterface;
        using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
        using System;
    /// <summary>
    /// Arguments for creating a tool: names and enum kinds for the tool, carrier, holder and
    /// sensor; parallel arrays of module names and module type numbers; and up to three numbers
    /// exposed as A, B and C.
    /// </summary>
    public class ParamsCZCreateTool
        : JobParameters
    {
        private TO_ToolKind toolKind;
        private TO_SENSORTYPE sensorType;
        private string toolName = null;
        private string carrierName = null;
        /// <summary>
        /// Both constructors overwrite this field through Enum.TryParse. TryParse always writes its
        /// out argument, and writes the enum's zero value when parsing fails. So this initializer,
        /// like the holder type one below, does not survive construction.
        /// </summary>
        private TO_CARRIERTYPE carrierType = TO_CARRIERTYPE.TO_CA_CARRIER_UNKNOWN;
        private string holderName = null;
        private TO_HOLDERTYPE holderType = TO_HOLDERTYPE.TO_HO_SIMPLE;
        /// <summary>
        /// Starts as an empty array rather than null, so a parameter list with no modules still
        /// yields empty arrays. moduleNames[i] always pairs with moduleTypes[i].
        /// </summary>
        private string[] moduleNames = new string[0];
        private int[] moduleTypes = new int[0];
        private string sensorName = null;
        /// <summary>
        /// The parameter-array constructor sets each of these to -999.0 unless a trailing number
        /// supplies it.
        /// </summary>
        private double a = default(double);
        private double b = default(double);
        private double c = default(double);

        /// <summary>
        /// Typed constructor. The enum arguments arrive as strings and are parsed by name. The
        /// caller's arrays are stored themselves, not copied, and a, b and c are taken exactly as
        /// passed, with no sentinel.
        /// </summary>
        public ParamsCZCreateTool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, string toolName, string toolKind, 
            string carrierName, string carrierType, string holderName, string holderType, string[] moduleNames, int[] moduleTypes, string sensorName, string sensorType, 
            double a, double b, double c)
            : base(tag, responseDelegate)
        {
            // Each boolean result is discarded. An unparsable or null string leaves the field at
            // the enum's zero value. Enum.TryParse also accepts a numeric string such as "2" and
            // treats it as that underlying value.
            System.Enum.TryParse(sensorType, out this.sensorType);
            System.Enum.TryParse(toolKind, out this.toolKind);
            System.Enum.TryParse(carrierType, out this.carrierType);
            System.Enum.TryParse(holderType, out this.holderType);
            System.Enum.TryParse(sensorType, out this.sensorType);
            this.toolName = toolName;
            this.carrierName = carrierName;
            this.holderName = holderName;
            this.moduleNames = moduleNames;
            this.moduleTypes = moduleTypes;
            this.sensorName = sensorName;
            this.a = a;
            this.b = b;
            this.c = c;
        }

        /// <summary>
        /// Expected layout: [0] tool name, [1] tool kind, [2] carrier name, [3] carrier type, [4]
        /// holder name, [5] holder type. These are followed by zero or more pairs of module name
        /// (string) and module type (number), then sensor name and sensor type, then zero to three
        /// numbers. Because the module pairs sit between fixed parts, the trailing numbers are
        /// counted from the end first, and the middle count is found by subtraction.
        /// </summary>
        public ParamsCZCreateTool(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            int n = parameters.Length;
            // Eight is the smallest form: six fixed strings plus sensor name and type; the
            // trailing numbers are optional.
            if (n < 8)
            {
                throw new BadCommandParametersException(string.Format("There must be at least 8 parameters: encountered {0}", n));
            }

            int i = 0;
            ParameterUtility.AssertSingleParameterType(parameters, i, CommandParameterType.String);
            this.toolName = parameters[i].StringValue;

            // ToolKind:
            i = 1;
            ParameterUtility.AssertSingleParameterType(parameters, i, CommandParameterType.String);
            // A failed parse leaves the enum's zero value, as in the typed constructor.
            System.Enum.TryParse(parameters[i].StringValue, out this.toolKind);

            // CarrierName:
            i = 2;
            ParameterUtility.AssertSingleParameterType(parameters, i, CommandParameterType.String);
            this.carrierName = parameters[i].StringValue;

            // CarrierType:
            i = 3;
            ParameterUtility.AssertSingleParameterType(parameters, i, CommandParameterType.String);
            System.Enum.TryParse(parameters[i].StringValue, out this.carrierType);

            // HolderName:
            i = 4;
            ParameterUtility.AssertSingleParameterType(parameters, i, CommandParameterType.String);
            this.holderName = parameters[i].StringValue;

            // HolderType:
            i = 5;
            ParameterUtility.AssertSingleParameterType(parameters, i, CommandParameterType.String);
            System.Enum.TryParse(parameters[i].StringValue, out this.holderType);

            // [A,] [B,] [C,]
            int numberOfAdditionalValues = 0;
            // Sentinel that stays in whichever of A, B and C the caller does not supply.
            this.a = -999.0;
            this.b = -999.0;
            this.c = -999.0;
            double a, b, c;
            // Scans backward from the last parameter and stops at the first non-number or after
            // three numbers. Since n is at least 8, the indexes n-3 to n-1 all exist. The values
            // found fill A, B and C from left to right, not from the end. For example, trailing
            // numbers 1.5 and 2.5 give A = 1.5, B = 2.5 and C = -999.0.
            if (parameters[n - 1].ParameterType == CommandParameterType.Numerical)
            {
                numberOfAdditionalValues = 1;
                c = parameters[n - 1].NumberValue;
                if (parameters[n - 2].ParameterType == CommandParameterType.Numerical)
                {
                    numberOfAdditionalValues = 2;
                    b = parameters[n - 2].NumberValue;
                    if (parameters[n - 3].ParameterType == CommandParameterType.Numerical)
                    {
                        numberOfAdditionalValues = 3;
                        a = parameters[n - 3].NumberValue;
                        // Three numbers map directly: the third-to-last becomes A, the
                        // second-to-last B, and the last C.
                        this.a = a;
                        this.b = b;
                        this.c = c;
                    }
                    else
                        {
                            // Two numbers: the earlier one, read into b, becomes A, and the last
                            // one, read into c, becomes B. C keeps the sentinel.
                            this.a = b;
                            this.b = c;
                        }
                }
                else
                    {
                        // One number: it becomes A, and B and C keep the sentinel.
                        this.a = c;
                    }
            }

            // Counts the parameters between the six fixed strings and the trailing numbers: the
            // sensor pair plus two per module. For example, 11 parameters with one trailing number
            // give 11 - 7 = 4, which is the sensor pair and one module pair.
            int moduleSensorParamCount = n - (6 + numberOfAdditionalValues);
            if (moduleSensorParamCount < 2)
                {
                    throw new BadCommandParametersException("sensorName and sensorType are not correctly specified");
                }

            // The sensor pair sits just before the trailing numbers. With k numbers, the name is
            // at n-k-2 and the type at n-k-1; in the example above these are indexes 8 and 9. A
            // fourth trailing number would not be counted and would instead be checked here as the
            // sensor type.
            int j = numberOfAdditionalValues + 2;
            ParameterUtility.AssertSingleParameterType(parameters, (n - j), CommandParameterType.String);
            this.sensorName = parameters[n - j].StringValue;

            j = numberOfAdditionalValues + 1;
            ParameterUtility.AssertSingleParameterType(parameters, (n - j), CommandParameterType.String);
            System.Enum.TryParse(parameters[n - j].StringValue, out this.sensorType);

            // Takes away the sensor pair. What remains must be whole name/number module pairs: 0
            // means no modules, 4 means two modules, and 3 throws.
            moduleSensorParamCount = moduleSensorParamCount - 2;
            if (moduleSensorParamCount != 0)
            {
                if (moduleSensorParamCount % 2 != 0)
                {
                    throw new BadCommandParametersException("There is something wrong with the module or sensor parameters");
                }

                int numberOfModules = moduleSensorParamCount / 2;
                this.moduleNames = new string[numberOfModules];
                this.moduleTypes = new int[numberOfModules];
                // Module i occupies index 6+2i for its name and 7+2i for its type. The int cast
                // truncates toward zero, so 2.9 gives 2.
                for (int i3 = 0; i3 < numberOfModules; i3++)
                {
                    ParameterUtility.AssertSingleParameterType(parameters, ((2 * i3) + 6), CommandParameterType.String);
                    this.moduleNames[i3] = parameters[(2 * i3) + 6].StringValue;
                    ParameterUtility.AssertSingleParameterType(parameters, ((2 * i3) + 7), CommandParameterType.Numerical);
                    this.moduleTypes[i3] = (int)parameters[(2 * i3) + 7].NumberValue;
                }
            }
        }

        /// <summary>
        /// These setters replace a field after construction without any validation. The other
        /// fields, including the module arrays, are unaffected.
        /// </summary>
        public void ChangeCarrierType(TO_CARRIERTYPE newCarrierType)
        {
            this.carrierType = newCarrierType;
        }

        public void ChangeCarrierName(string newCarrierName)
        {
            this.carrierName = newCarrierName;
        }

        public void ChangeHolderType(TO_HOLDERTYPE newHolderType)
        {
            this.holderType = newHolderType;
        }

        public void ChangeSensorType(TO_SENSORTYPE newSensorType)
        {
            this.sensorType = newSensorType;
        }

        /// <summary>
        /// Has the same effect as ChangeCarrierName: a plain assignment with no checks.
        /// </summary>
        public void ReplaceCarrierName(string newCarrierName)
        {
            carrierName = newCarrierName;
        }

        public string ToolName
        {
            get
            {
                return this.toolName;
            }
        }

        public TO_ToolKind ToolKind
        {
            get
            {
                return this.toolKind;
            }
        }

        public string CarrierName
        {
            get
            {
                return this.carrierName;
            }
        }

        public TO_CARRIERTYPE CarrierType
        {
            get
            {
                return this.carrierType;
            }
        }

        public string HolderName
        {
            get
            {
                return this.holderName;
            }
        }

        public TO_HOLDERTYPE HolderType
        {
            get
            {
                return this.holderType;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so writing to its elements changes this object's data.
        /// Entries line up by index with ModuleTypes.
        /// </summary>
        public string[] ModuleNames
        {
            get
            {
                return this.moduleNames;
            }
        }

        public int[] ModuleTypes
        {
            get
            {
                return this.moduleTypes;
            }
        }

        public string SensorName
        {
            get
            {
                return this.sensorName;
            }
        }

        public TO_SENSORTYPE SensorType
        {
            get
            {
                return this.sensorType;
            }
        }

        /// <summary>
        /// After parsing from parameters this is the first trailing number, or -999.0 if none was
        /// given. B and C follow the same left-to-right fill.
        /// </summary>
        public double A
        {
            get
            {
                return this.a;
            }
        }

        public double B
        {
            get
            {
                return this.b;
            }
        }

        public double C
        {
            get
            {
                return this.c;
            }
        }
    }

    /// <summary>
    /// Arguments for deleting a tool: a single string, the tool name.
    /// </summary>
    public class ParamsCZDeleteTool : JobParameters
    {
        private string toolName;

        public ParamsCZDeleteTool(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            String toolName)
            : base(tag, responseDelegate)
        {
            this.toolName = toolName;
        }

        public ParamsCZDeleteTool(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            // The count is checked before the type, and both checks run before element 0 is read.
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.toolName = parameters[0].StringValue;
        }

        public string ToolName
        {
            get { return toolName; }
        }
    }

    /// <summary>
    /// Two string arguments, taken by position: first the component kind, then the component type.
    /// </summary>
    public class ParamsCZEnumCompatiblePorts : JobParameters
    {
        private string componentKind;
        private string componentType;

        public ParamsCZEnumCompatiblePorts(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string componentKind,
            string componentType)
            : base(tag, responseDelegate)
        {
            this.componentKind = componentKind;
            this.componentType = componentType;
        }

        public ParamsCZEnumCompatiblePorts(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            // Exactly two parameters are required, and both are read only after the type check.
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.componentKind = parameters[0].StringValue;
            this.componentType = parameters[1].StringValue;
        }

        public string ComponentKind
        {
            get { return this.componentKind; }
        }

        public string ComponentType
        {
            get { return this.componentType; }
        }
    }

    /// <summary>
    /// Two fixed strings followed by any number of further strings, which are collected as
    /// references.
    /// </summary>
    public class ParamsCZEnumExistingNames : JobParameters
    {
        private string componentKind;
        private string componentType;
        private string[] references;

        public ParamsCZEnumExistingNames(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string componentKind,
            string componentType,
            string[] references)
            : base(tag, responseDelegate)
        {
            this.componentKind = componentKind;
            this.componentType = componentType;
            this.references = references;
        }

        public ParamsCZEnumExistingNames(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            // This is a minimum, not an exact count, so any number of extra strings is accepted.
            ParameterUtility.AssertMinimumParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.componentKind = parameters[0].StringValue;
            this.componentType = parameters[1].StringValue;

            // With exactly two parameters, references is an empty array, not null.
            this.references = new string[parameters.Length - 2];
            for (int i = 0; i < this.references.Length; i++)
            {
                // The index is offset by 2, so references[0] comes from parameters[2].
                this.references[i] = parameters[i + 2].StringValue;
            }
        }

        public string ComponentKind
        {
            get { return this.componentKind; }
        }

        public string ComponentType
        {
            get { return this.componentType; }
        }

        public string[] References
        {
            get { return this.references; }
        }
    }

    /// <summary>
    /// Three string arguments, taken by position in the order main, main type, subtype.
    /// </summary>
    public class ParamsCZEnumPossibleSubTypes : JobParameters
    {
        private string main;
        private string mainType;
        private string subType;

        public ParamsCZEnumPossibleSubTypes(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string main,
            string mainType,
            string subType)
            : base(tag, responseDelegate)
        {
            this.main = main;
            this.mainType = mainType;
            this.subType = subType;
        }

        public ParamsCZEnumPossibleSubTypes(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 3);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.main = parameters[0].StringValue;
            this.mainType = parameters[1].StringValue;
            this.subType = parameters[2].StringValue;
        }

        public string Main
        {
            get { return this.main; }
        }

        public string MainType
        {
            get { return this.mainType; }
        }

        public string SubType
        {
            get { return this.subType; }
        }
    }

    /// <summary>
    /// Two string arguments, taken by position: first the rack name, then the port name.
    /// </summary>
    public class ParamsCZEvaluatePortPosition : JobParameters
    {
        private string rackName;
        private string portName;

        public ParamsCZEvaluatePortPosition(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string rackName,
            string portName)
            : base(tag, responseDelegate)
        {
            this.rackName = rackName;
            this.portName = portName;
        }

        public ParamsCZEvaluatePortPosition(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.rackName = parameters[0].StringValue;
            this.portName = parameters[1].StringValue;
        }

        public string RackName
        {
            get { return this.rackName; }
        }

        public string PortName
        {
            get { return this.portName; }
        }
    }

    /// <summary>
    /// Arguments for finding a tool: a single string, the tool name.
    /// </summary>
    public class ParamsCZFindTool : JobParameters
    {
        private string toolName;

        public ParamsCZFindTool(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            String toolName)
            : base(tag, responseDelegate)
        {
            this.toolName = toolName;
        }

        public ParamsCZFindTool(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.toolName = parameters[0].StringValue;
        }

        public string ToolName
        {
            get { return toolName; }
        }
    }

    /// <summary>
    /// Holds a list of property names, taken from method-style parameters rather than plain
    /// strings.
    /// </summary>
    public class ParamsCZGetProbingPosition : JobParameters
    {
        private string[] properties;

        public ParamsCZGetProbingPosition(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string[] properties)
            : base(tag, responseDelegate)
        {
            this.properties = properties;
        }

        public ParamsCZGetProbingPosition(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            // The parameters must be present and of type MethodSimple before the names are
            // extracted.
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);

            this.properties = ParameterUtility.GetPropertyNames(parameters);
        }

        public string[] Properties
        {
            get { return this.properties; }
        }
    }

    /// <summary>
    /// Two string arguments, taken by position: first the component kind, then the prefix.
    /// </summary>
    public class ParamsCZNameProposal : JobParameters
    {
        private string componentKind;
        private string prefix;

        public ParamsCZNameProposal(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string componentKind,
            string prefix)
            : base(tag, responseDelegate)
        {
            this.componentKind = componentKind;
            this.prefix = prefix;
        }

        public ParamsCZNameProposal(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.componentKind = parameters[0].StringValue;
            this.prefix = parameters[1].StringValue;
        }

        public string ComponentKind
        {
            get { return this.componentKind; }
        }

        public string Prefix
        {
            get { return this.prefix; }
        }
    }

    /// <summary>
    /// Has the same shape as ParamsCZGetProbingPosition: a list of property names taken from
    /// MethodSimple parameters.
    /// </summary>
    public class ParamsCZOnPropChangeReportE : JobParameters
    {
        private string[] properties;

        public ParamsCZOnPropChangeReportE(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string[] properties)
            : base(tag, responseDelegate)
        {
            this.properties = properties;
        }

        public ParamsCZOnPropChangeReportE(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertParametersExist(parameters);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.MethodSimple);

            this.properties = ParameterUtility.GetPropertyNames(parameters);
        }

        public string[] Properties
        {
            get { return this.properties; }
        }
    }

    /// <summary>
    /// Three string arguments, taken by position: the rack holder name, the rack name and the rack
    /// type.
    /// </summary>
    public class ParamsCZCreateRack : JobParameters
    {
        private string rackHolderName;
        private string rackName;
        private string rackType;

        public ParamsCZCreateRack(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string rackHolderName,
            string rackName,
            string rackType)
            : base(tag, responseDelegate)
        {
            this.rackHolderName = rackHolderName;
            this.rackName = rackName;
            this.rackType = rackType;
        }

        public ParamsCZCreateRack(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 3);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.rackHolderName = parameters[0].StringValue;
            this.rackName = parameters[1].StringValue;
            this.rackType = parameters[2].StringValue;
        }

        public string RackHolderName
        {
            get { return this.rackHolderName; }
        }

        public string RackName
        {
            get { return this.rackName; }
        }

        public string RackType
        {
            get { return this.rackType; }
        }
    }

    /// <summary>
    /// A rack holder name plus the three components of a default port direction.
    /// </summary>
    public class ParamsCZCreateRackHolder : JobParameters
    {
        private string rackHolderName;
        private double defaultPortDirectionX;
        private double defaultPortDirectionY;
        private double defaultPortDirectionZ;

        public ParamsCZCreateRackHolder(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string rackHolderName,
            double defaultPortDirectionX,
            double defaultPortDirectionY,
            double defaultPortDirectionZ)
            : base(tag, responseDelegate)
        {
            this.rackHolderName = rackHolderName;
            this.defaultPortDirectionX = defaultPortDirectionX;
            this.defaultPortDirectionY = defaultPortDirectionY;
            this.defaultPortDirectionZ = defaultPortDirectionZ;
        }

        public ParamsCZCreateRackHolder(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 4);
            // Types are checked position by position, string first and then three numbers,
            // matching the reads below.
            ParameterUtility.AssertMixedParameterTypes(parameters, new CommandParameterType[] {
                CommandParameterType.String,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical,
                CommandParameterType.Numerical});

            this.rackHolderName = parameters[0].StringValue;
            this.defaultPortDirectionX = parameters[1].NumberValue;
            this.defaultPortDirectionY = parameters[2].NumberValue;
            this.defaultPortDirectionZ = parameters[3].NumberValue;
        }

        public string RackHolderName
        {
            get { return this.rackHolderName; }
        }

        public double DefaultPortDirectionX
        {
            get { return this.defaultPortDirectionX; }
        }

        public double DefaultPortDirectionY
        {
            get { return this.defaultPortDirectionY; }
        }

        public double DefaultPortDirectionZ
        {
            get { return this.defaultPortDirectionZ; }
        }
    }

    /// <summary>
    /// A rack name and a direction. Both constructors restrict the direction to two fixed words.
    /// </summary>
    public class ParamsCZMoveRack : JobParameters
    {
        private string rackName;
        private string direction;

        public ParamsCZMoveRack(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            string rackName,
            string direction)
            : base(tag, responseDelegate)
        {
            this.rackName = rackName;
            this.direction = direction;
            // This runs after the fields are assigned, in both constructors, so either way of
            // building the object throws on a bad direction.
            this.AssertDirection();
        }

        public ParamsCZMoveRack(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.rackName = parameters[0].StringValue;
            this.direction = parameters[1].StringValue;
            this.AssertDirection();
        }

        private void AssertDirection()
        {
            // The comparison is exact and case-sensitive. "left" and "right" pass; "Left", an
            // empty string and null all throw.
            if (this.direction != "left" && this.direction != "right")
            {
                throw new BadCommandParametersException("Bad direction");
            }
        }

        public string RackName
        {
            get { return this.rackName; }
        }

        public string Direction
        {
            get { return this.direction; }
        }
    }

    /// <summary>
    /// Two string arguments, taken by position: first the current tool name, then the new one.
    /// </summary>
    public class ParamsCZRenameTool : JobParameters
    {
        private string oldToolName;
        private string newToolName;

        public ParamsCZRenameTool(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            String oldToolName,
            String newToolName)
            : base(tag, responseDelegate)
        {
            this.oldToolName = oldToolName;
            this.newToolName = newToolName;
        }

        public ParamsCZRenameTool(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)

        {
            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.String);

            this.oldToolName = parameters[0].StringValue;
            this.newToolName = parameters[1].StringValue;
        }

        public string OldToolName
        {
            get { return oldToolName; }
        }
        public string NewToolName
        {
            get { return newToolName; }
        }
    }

    /// <summary>
    /// A single on/off flag, which arrives from the parameter array as a number.
    /// </summary>
    public class ParamsCZSelfCenteringMode : JobParameters
    {
        private bool switchOn;

        public ParamsCZSelfCenteringMode(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            bool switchOn)
            : base(tag, responseDelegate)
        {
            this.switchOn = switchOn;
        }

        public ParamsCZSelfCenteringMode(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            // Any non-zero number switches the mode on, so 1, -1 and 0.5 all give true. Only 0
            // gives false.
            this.switchOn = parameters[0].NumberValue != 0;
        }

        public bool SwitchOn
        {
            get { return this.switchOn; }
        }
    }

    /// <summary>
    /// A single port number, which arrives from the parameter array as a number.
    /// </summary>
    public class ParamsCZSetClientPort : JobParameters
    {
        private int ipPort;

        public ParamsCZSetClientPort(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            int ipPort)
            : base(tag, responseDelegate)
        {
            this.ipPort = ipPort;
        }

        public ParamsCZSetClientPort(JobTag tag,
            ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters)
            :
            base(tag, responseDelegate)
        {
            ParameterUtility.AssertExactParameterCount(parameters, 1);
            ParameterUtility.AssertParameterType(parameters, CommandParameterType.Numerical);

            // The cast truncates toward zero, so 8080.7 gives 8080. No range check is made here.
            this.ipPort = (int)parameters[0].NumberValue;
        }

        public int IPPort
        {
            get { return this.ipPort; }
        }
    }

    /// <summary>
    /// One or more rack component kinds together with a name. The parameter-array constructor reads
    /// them as named parameters.
    /// </summary>
    public class ParamCZGetRackProperties : JobParameters
    {
        /// <summary>
        /// Get-only, so only a constructor can replace this list. The constructors that keep the
        /// initial list clear it and add to it.
        /// </summary>
        public System.Collections.Generic.List<RackComponents> Type
        {
            get;
        } = new System.Collections.Generic.List<RackComponents>();

        /// <summary>
        /// Passes null for both the tag and the response delegate. Type ends up holding exactly the
        /// one given component.
        /// </summary>
        public ParamCZGetRackProperties(RackComponents type, string name)
            : base(null, null)
        {
            Type.Clear();
            Type.Add(type);
            Name = name;
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes to that list show through Type.
        /// </summary>
        public ParamCZGetRackProperties(System.Collections.Generic.List<RackComponents> types, string name)
            : base(null, null)
        {
            Type = types;
            Name = name;
        }

        /// <summary>
        /// Expects exactly two method-style parameters with values, looked up by the names "Type"
        /// and "Name".
        /// </summary>
        public ParamCZGetRackProperties(JobTag tag,
          ReceiveJobResponseDelegate responseDelegate,
          CommandParameter[] parameters)
          : base(tag, responseDelegate)
        {
            Type.Clear();

            ParameterUtility.AssertExactParameterCount(parameters, 2);
            ParameterUtility.AssertParameterMethodsWithValue(parameters);
            CommandParameter[] parametersWithValues;
            CommandParameter[] parametersWithoutValues;
            // The two output arrays are read below by position, in the same order as the names
            // array: index 0 for "Type" and index 1 for "Name".
            ParameterUtility.ExtractNamedParameters(parameters, new[] { "Type", "Name" }, true, true, out parametersWithValues,out parametersWithoutValues);

            // Either entry may be null. A missing Type leaves the list empty, and a missing Name
            // leaves Name null.
            CommandParameter parameterType = parametersWithValues[0];
            CommandParameter parameterName = parametersWithValues[1];

            if (parameterType != null)
            {
                ParameterUtility.AssertParameterType(parameterType,
                    new[] { CommandParameterType.MethodMultiParam, CommandParameterType.MethodString });
                // A MethodString parameter gives one component. A MethodMultiParam parameter gives
                // a list of String sub-parameters, each parsed in order.
                if (parameterType.ParameterType == CommandParameterType.MethodString)
                {
                    RackComponents rackComponentType;
                    System.Enum.TryParse(parameterType.StringValue, out rackComponentType);
                    Type.Add(rackComponentType);
                }
                else
                {
                    foreach (CommandParameter rackComponentName in parameterType.Parameters)
                    {
                        ParameterUtility.AssertParameterType(rackComponentName, CommandParameterType.String);
                        RackComponents rackComponentType;

                        // A failed parse still adds an entry, the enum's zero value, so the list
                        // length always equals the number of sub-parameters.
                        System.Enum.TryParse(rackComponentName.StringValue, out rackComponentType);

                        Type.Add(rackComponentType);
                    }
                }
            }

            if (parameterName != null)
            {
                ParameterUtility.AssertParameterType(parameterName, CommandParameterType.MethodString);
                this.Name = parameterName.StringValue;
            }
        }

        /// <summary>
        /// Set only by the constructors, and stays null when the parameter form omits it.
        /// </summary>
        public string Name { get; }
    }
}
