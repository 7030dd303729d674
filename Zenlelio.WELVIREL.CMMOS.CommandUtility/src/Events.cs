/*
 * Defines server events that each store data given to their constructor and turn it into a
 * JobResponse when CreateResponse is called with an IJobExecutionInformationStorage. The tool set,
 * IPP communication and client connection events derive from ServerEventCZGUI and pass a name and
 * a Guid to their base. The others derive from ServerEvent and pass a name and four flags. Most
 * responses are arrays of named string or numeric properties wrapped with a JobTag. The error and
 * abort events go through DMEError.GetErrorResponse, and the measurement-point and
 * illumination-setting events read the properties to report from the storage, with a default set
 * when none is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Globalization;

using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;
using Zenlelio.WELVIREL.Math;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Event to communicate with CZGui toolsets
    /// </summary>
    public class ServerEventCZGUIToolSet : ServerEventCZGUI
    {
        /// <summary>
        /// Each instance gets a new Guid, so two tool set events for the same tool are still
        /// distinct events to the base class and to the client.
        /// </summary>
        public ServerEventCZGUIToolSet(string toolName)
            : base("ServerEventCZGUIToolSet", Guid.NewGuid())
        {
            ToolName = toolName;
        }

        /// <summary>
        /// Sends the event's own Guid under the shared base key, plus the tool name, tagged with
        /// event tag 9684 and the event Name "ServerEventCZGUIToolSet".
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue( ServerEventCZGUI._KeyGuid, this._Guid.ToString() ),
                new PropertyStringValue("ToolName", ToolName) };

            return new JobResponseEventProperties(JobTag.CreateEventTag(9684), Name, properties);
        }

        /// <summary>
        /// Set only by the constructor; a null tool name is stored as is and passed on to the
        /// property.
        /// </summary>
        public String ToolName { get; private set;  }
    }

    /// <summary>
    /// Carries a message text, the name of a client, a usage role and a direction kind; unlike the
    /// tool set event, the caller supplies the Guid.
    /// </summary>
    public class ServerEventIppCommunication : ServerEventCZGUI
    {
        protected readonly string Message;
        protected readonly string ClientName;
        protected readonly UsageRoles CurrentRole;
        protected readonly EventType CurrentType;

        /// <summary>
        /// Values are sent by their ToString names, so renaming a member changes the "Type" text
        /// the client receives.
        /// </summary>
        public enum EventType
        { 
            Request,
            Response,
            Event
        }

        public UsageRoles Role
        {
            get
            {
                return CurrentRole;
            }
        }

        public ServerEventIppCommunication(EventType type, string message, string clientName, UsageRoles role, System.Guid guid)
            : base("ServerEventIppCommunication", guid)
        {
            // Double quotes are removed before storing, e.g. a message of say "hi" becomes say hi.
            // A null message throws NullReferenceException here, at construction.
            Message = message.Replace("\"", string.Empty);
            ClientName = clientName;
            CurrentRole = role;
            CurrentType = type;
        }

        /// <summary>
        /// All four values are sent as strings; tag 1111 is also used by
        /// ServerEventCZGUIClientConnectionChanged, so the two are told apart by Name and
        /// properties.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] 
            {
                new PropertyStringValue("Type", CurrentType.ToString()),
                new PropertyStringValue("Message", Message),
                new PropertyStringValue("UsageRole", CurrentRole.ToString()),
                new PropertyStringValue("ClientName", ClientName) 
            };
            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, properties);
        }
    }

    /// <summary>
    /// The guid passed to the constructor becomes both the base event Guid and _guidClientChanged,
    /// so the "Guid" and "GuidServerEventCZGuiClientConnectionChanged" properties carry the same
    /// value.
    /// </summary>
    public class ServerEventCZGUIClientConnectionChanged : ServerEventCZGUI
    {
        protected Guid _guidClientChanged;

        protected bool _connectionState;
        /// <summary>
        /// Only the reference is stored; SessionId, ClientName and UsageRole are read when the
        /// response is built, not when the event is created.
        /// </summary>
        protected IServerSession _session;

        public ServerEventCZGUIClientConnectionChanged(Guid guid, IServerSession session, bool onConnection)
            : base("ServerEventCZGuiClientConnectionChanged", guid)
        {
            _guidClientChanged = guid;
            _session = session;
            _connectionState = onConnection;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // Reads the session when the response is built, so a null session passes construction
            // but throws NullReferenceException here. The connection state is sent as
            // bool.ToString, i.e. "True" or "False".
            Property[] properties = new Property[] {
                new PropertyStringValue("Guid", _Guid.ToString()),
                new PropertyStringValue("GuidServerEventCZGuiClientConnectionChanged", _guidClientChanged.ToString()),
                new PropertyStringValue("SessionId", _session.SessionId.ToString()),
                new PropertyStringValue("ConnectionState", _connectionState.ToString()),
                new PropertyStringValue("ClientName", _session.ClientName),
                new PropertyStringValue("UsageRole", _session.UsageRole.ToString()) };

            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, properties);
        }
    }

    /// <summary>
    /// Keeps a context, a reason and an external-abort flag; only the context reaches the response
    /// built below.
    /// </summary>
    public class ServerEventAbort : ServerEvent
    {
        private string _Reason;
        private bool _IsExternalAbort;
        private string _Context;

        public ServerEventAbort(string context, string reason, bool isUserEnabledAtEvent, bool isExternalAbort, bool reportToDME)
            : base("Abort", false, false, isUserEnabledAtEvent, reportToDME)
        {
            _Context = context;
            _IsExternalAbort = isExternalAbort;
            _Reason = reason;
        }

        /// <summary>
        /// The response is always the registered UnknownError carrying only the context. The reason
        /// and the external-abort flag are not sent.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            return DMEError.GetErrorResponse(JobTag.CreateErrorTag(), PredefinedError.UnknownError, _Context);
        }
    }

    public class ServerEventChangeTool : ServerEvent
    {
        private string toolName;

        public ServerEventChangeTool(string toolName, bool isUserEnabledAtEvent, bool reportToDME)
            : base("ChangeTool", false, false, isUserEnabledAtEvent, reportToDME)
        {
            this.toolName = toolName;
        }

        /// <summary>
        /// Builds one property keyed by the event Name, e.g. "ChangeTool" with the tool name as
        /// value. It uses JobResponseProperties, which takes no event name, and a tag from
        /// CreateErrorTag.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue( Name, toolName ) };

            return new JobResponseProperties(JobTag.CreateErrorTag(), properties);
        }
    }

    public class ServerEventConfigurationChanged : ServerEvent
    {
        private string _Name;

        public ServerEventConfigurationChanged(string name, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZConfigurationChanged", false, false, isUserEnabledAtEvent, reportToDME)
        {
            _Name = name;
        }

        /// <summary>
        /// One property keyed by the event Name "CZConfigurationChanged" whose value is the
        /// configuration name; tag 9677 is also used by ServerEventIlluminationSettingChanged.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue( Name, _Name ) };

            return new JobResponseProperties(JobTag.CreateEventTag(9677), properties);
        }

        public string ConfigurationName
        {
            get
            {
                return _Name;
            }
        }
    }

    /// <summary>
    /// Error event with three constructors: with a tag and a session, with a tag and flags, or with
    /// no tag. The tag is optional because CreateResponse creates one when it is null.
    /// </summary>
    public class ServerEventError : ServerEvent
    {
        private PredefinedError errorCode;
        private string context;
        JobTag tag;

        /// <summary>
        /// This overload always passes false for user-enabled and true for reportToDME. With a
        /// session that may not enter error state, recipients are cut down to its role plus
        /// UserModus. For a session whose role is not UserModus the list becomes {that role,
        /// UserModus}; for a UserModus session it becomes {UserModus} only. A null session, or one
        /// that may enter error state, leaves _sendToUsageRoles as the base set it.
        /// </summary>
        public ServerEventError(JobTag tag, PredefinedError errorCode, string context, IServerSession session)
            : base("Error", false, false, false, true)
        {
            this.tag = tag;
            this.errorCode = errorCode;
            this.context = context;

            //
            // Only few UsageRoles may enter error state. So checking it and set AllowedUsageRoles
            //
            if (session != null && !session.MayEnterErrorState)
            {
                _sendToUsageRoles.Clear();
                _sendToUsageRoles.Add(session.UsageRole);
                
                // Add UsageRole.UserModus anyway so that user gets informed
                if (session.UsageRole != UsageRoles.UserModus)
                    _sendToUsageRoles.Add(UsageRoles.UserModus);
            }
        }

        public ServerEventError(JobTag tag, PredefinedError errorCode, string context, bool isUserEnabledAtEvent, bool reportToDME)
            : base("Error", false, false, isUserEnabledAtEvent, reportToDME)
        {
            this.tag = tag;
            this.errorCode = errorCode;
            this.context = context;
        }

        /// <summary>
        /// No tag is given, so tag stays null and each CreateResponse call builds a fresh one.
        /// </summary>
        public ServerEventError(PredefinedError errorCode, string context, bool isUserEnabledAtEvent, bool reportToDME)
            : base("Error", false, false, isUserEnabledAtEvent, reportToDME)
        {
            this.errorCode = errorCode;
            this.context = context;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // The ?? fallback means a null tag yields a new CreateErrorTag on every call, while a
            // tag from the constructor is reused each time.
            return DMEError.GetErrorResponse(this.tag ?? JobTag.CreateErrorTag(), errorCode, context);
        }

        public PredefinedError ErrorCode
        {
            get { return errorCode; }
        }
    }

    public class ServerEventGoTo : ServerEvent
    {
        private CMMMeasPoint position;

        public ServerEventGoTo(CMMMeasPoint position, bool isUserEnabledAtEvent, bool reportToDME)
            : base("GoTo", false, true, isUserEnabledAtEvent, reportToDME)
        {
            this.position = position;
        }

        /// <summary>
        /// The storage value under "PtMeasPositionProperties" is cast directly, so a stored value
        /// of another type throws InvalidCastException. The same key is read by ServerEventPtMeas,
        /// so both events report the same property set.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            CMMMeasPointPropertyId[] propertiesToUse =
                (CMMMeasPointPropertyId[])informationStorage["PtMeasPositionProperties"];

            // Fall back to x, y, z to remain behaviour for case no property is defined in uxml
            if (propertiesToUse == null || propertiesToUse.Length == 0)
                propertiesToUse = new CMMMeasPointPropertyId[] { CMMMeasPointPropertyId.X, CMMMeasPointPropertyId.Y, CMMMeasPointPropertyId.Z };

            // The position builds the response itself from the chosen property ids, e.g. X, Y and
            // Z when the storage held nothing, with the event Name "GoTo".
            return position.GetPropertiesResponse(JobTag.CreateErrorTag(), propertiesToUse, Name);
        }

        public CMMMeasPoint Position { get { return this.position; } }
    }

    /// <summary>
    /// PanelPosition and ProbeEvent are stored here
    /// </summary>
    public class ServerEventHandling
    {
        //ParkPosition
        private ServerEventStatus panelPosition;
        //Probe
        private ServerEventStatus probeEvent;

        /// <summary>
        /// Both properties start null; the setters store any value, including null, without checks
        /// or notification.
        /// </summary>
        public ServerEventHandling() { }

        public ServerEventStatus PanelPosition
        {
            get { return panelPosition; }
            set { panelPosition = value; }
        }

        public ServerEventStatus ProbeEvent
        {
            get { return probeEvent; }
            set { probeEvent = value; }
        }
    }

    public class ServerEventIlluminationEnabled : ServerEvent
    {
        private bool _Enabled;
        private string _IlluminationSetName = string.Empty;
        private string _IlluminationObjectName = string.Empty;

        public ServerEventIlluminationEnabled(string illuminationSetName, string illuminationObjectName, bool enabled, bool isUserEnabledAtEvent, bool reportToDME)
            : base("ServerEventIlluminationEnabled", false, true, isUserEnabledAtEvent, reportToDME)
        {
            _IlluminationSetName = illuminationSetName;
            _IlluminationObjectName = illuminationObjectName;
            _Enabled = enabled;
        }

        /// <summary>
        /// The flag is formatted with the invariant culture, giving "True" or "False" on every
        /// system; tag 9678.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue("IlluminationSetName", _IlluminationSetName),
                new PropertyStringValue("IlluminationObjectName",_IlluminationObjectName),
                new PropertyStringValue("IlluminationEnabled",_Enabled.ToString(CultureInfo.InvariantCulture))
            };

            return new JobResponseEventProperties(JobTag.CreateEventTag(9678), Name, properties);
        }
    }

    public class ServerEventIlluminationSegmentsSelectedOn : ServerEvent
    {
        private double[] _SwitchedOnSegments;
        private string _IlluminationSetName = string.Empty;
        private string _IlluminationObjectName = string.Empty;

        public ServerEventIlluminationSegmentsSelectedOn(string illuminationSetName, string illuminationObjectName,
            int[] switchedOnSegments, bool isUserEnabledAtEvent, bool reportToDME)
            : base("ServerEventIlluminationSegmentsSelectedOn", false, true, isUserEnabledAtEvent, reportToDME)
        {
            _IlluminationSetName = illuminationSetName;
            _IlluminationObjectName = illuminationObjectName;
            // Segments are converted once, at construction, so later changes to the caller's int
            // array do not reach the event.
            _SwitchedOnSegments = ConvertIntArrayToDoubleArray(switchedOnSegments);
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue("IlluminationSetName", _IlluminationSetName),
                new PropertyStringValue("IlluminationObjectName",_IlluminationObjectName),
                new PropertyNumericArray("SwitchedOnSegments",_SwitchedOnSegments)
            };

            // Tag 9680 is shared with ServerEventIlluminationSegmentsSelected; the two differ in
            // Name and in the array key "SwitchedOnSegments" versus "ActiveSegments".
            return new JobResponseEventProperties(JobTag.CreateEventTag(9680), Name, properties);
        }

        /// <summary>
        /// Copies each int into a double in order, e.g. {2, 5} becomes {2.0, 5.0}. A null or empty
        /// input becomes the one-element array {-1}, so the array sent is never empty.
        /// </summary>
        private double[] ConvertIntArrayToDoubleArray(int[] intArray)
        {
            double[] doubleArray = null;
            if (intArray != null && intArray.Length != 0)
            {
                List<double> doubleList = new List<double>();
                for (int i = 0; i < intArray.Length; i++)
                {
                    doubleList.Add(Convert.ToDouble(intArray[i]));
                }
                doubleArray = doubleList.ToArray();
            }
            else
            {
                // This value is what the client receives when no segments were given.
                double minVal = -1;
                doubleArray = new double[] { minVal };
            }

            return doubleArray;
        }
    }

    public class ServerEventIlluminationObjectSwitchedOnOrOff : ServerEvent
    {
        private CMMIlluminationObjectSwitchedOnOrOffSetting _Setting;

        public ServerEventIlluminationObjectSwitchedOnOrOff(CMMIlluminationObjectSwitchedOnOrOffSetting setting,
            bool isUserEnabledAtEvent, bool reportToDME)
            : base("ServerEventIlluminationObjectSwitchedOnOrOff", false, true, isUserEnabledAtEvent, reportToDME)
        {
            _Setting = setting;
        }

        /// <summary>
        /// The setting is read when the response is built, so a null setting passes construction
        /// but throws NullReferenceException here. IsOn is formatted with the invariant culture;
        /// tag 9679.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue("IlluminationSetName", _Setting.IlluminationSetName),
                new PropertyStringValue("IlluminationObjectName",_Setting.IlluminationObjectName),
                new PropertyStringValue("IsOn", _Setting.IsOn.ToString(CultureInfo.InvariantCulture))
            };

            return new JobResponseEventProperties(JobTag.CreateEventTag(9679), Name, properties);
        }
    }

    /// <summary>
    /// Event to indicate if a help point has been inserted
    /// </summary>
    public class ServerEventHelpPoint : ServerEvent
    {
        private Position _HelpPoint;
        private int _State;

        public ServerEventHelpPoint(string propName, Position helpPoint, int state, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZHelpingPoint", false, true, isUserEnabledAtEvent, reportToDME)
        {
            _HelpPoint = helpPoint;
            _State = state;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // Always exactly four numeric properties: the X, Y and Z of the point, then the
            // integer state.
            Property[] properties = new Property[4];
            properties[0] = new PropertyNumericValue("HelpPoint.X", _HelpPoint.X);
            properties[1] = new PropertyNumericValue("HelpPoint.Y", _HelpPoint.Y);
            properties[2] = new PropertyNumericValue("HelpPoint.Z", _HelpPoint.Z);
            properties[3] = new PropertyNumericValue("HelpPoint.State", _State);
            
            // Unlike the illumination events, the tag comes from CreateErrorTag, while the event
            // Name "CZHelpingPoint" is still sent.
            return new JobResponseEventProperties(JobTag.CreateErrorTag(), Name, properties);
        }

        public Position Point
        {
            get
            {
                return _HelpPoint;
            }
        }

        public int State
        {
            get
            {
                return _State;
            }
        }
    }

    public class ServerEventIlluminationSegmentsSelected : ServerEvent
    {
        private double[] _ActiveSegments;
        private string _IlluminationSetName = string.Empty;
        private string _IlluminationObjectName = string.Empty;

        public ServerEventIlluminationSegmentsSelected(string illuminationSetName, string illuminationObjectName,
            int[] activeSegments, bool isUserEnabledAtEvent, bool reportToDME)
            : base("ServerEventIlluminationSegmentsSelected", false, true, isUserEnabledAtEvent, reportToDME)
        {
            _IlluminationSetName = illuminationSetName;
            _IlluminationObjectName = illuminationObjectName;
            // Same conversion as in ServerEventIlluminationSegmentsSelectedOn: null or empty gives
            // {-1}. The two private copies must be changed together to keep both events
            // consistent.
            _ActiveSegments = ConvertIntArrayToDoubleArray(activeSegments);
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            Property[] properties = new Property[] {
                new PropertyStringValue("IlluminationSetName", _IlluminationSetName),
                new PropertyStringValue("IlluminationObjectName",_IlluminationObjectName),
                new PropertyNumericArray("ActiveSegments", _ActiveSegments)
            };

            return new JobResponseEventProperties(JobTag.CreateEventTag(9680), Name, properties);
        }

        private double[] ConvertIntArrayToDoubleArray(int[] intArray)
        {
            double[] doubleArray = null;
            if (intArray != null && intArray.Length != 0)
            {
                List<double> doubleList = new List<double>();
                for (int i = 0; i < intArray.Length; i++)
                {
                    doubleList.Add(Convert.ToDouble(intArray[i]));
                }
                doubleArray = doubleList.ToArray();
            }
            else
            {
                double minVal = -1;
                doubleArray = new double[] { minVal };
            }

            return doubleArray;
        }
    }

    public class ServerEventIlluminationSettingChanged : ServerEvent
    {
        private CMMIlluminationSetting _IlluminationSetting;

        public ServerEventIlluminationSettingChanged(CMMIlluminationSetting setting, bool isUserEnabledAtEvent, bool reportToDME)
            : base("IlluminationSettingChanged", false, true, isUserEnabledAtEvent, reportToDME)
        {
            _IlluminationSetting = setting;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // The storage value under "IlluminationSettingProperties" is cast directly, so a value
            // of another type throws InvalidCastException.
            CMMIlluminationSettingPropertyId[] propertiesToUse =
                (CMMIlluminationSettingPropertyId[])informationStorage["IlluminationSettingProperties"];

            // Fall back to illuminationsetting-properties to remain behaviour for case no property is defined in uxml
            if (propertiesToUse == null || propertiesToUse.Length == 0)
                propertiesToUse = new CMMIlluminationSettingPropertyId[] { CMMIlluminationSettingPropertyId.LightSystemName, CMMIlluminationSettingPropertyId.Name, CMMIlluminationSettingPropertyId.Color, CMMIlluminationSettingPropertyId.Intensities };

            // The setting builds the response from the chosen ids with tag 9677 and the event Name
            // "IlluminationSettingChanged".
            return _IlluminationSetting.GetPropertiesResponse(JobTag.CreateEventTag(9677), propertiesToUse, Name);
        }

        public CMMIlluminationSetting IlluminationSetting
        {
            get
            {
                return _IlluminationSetting;
            }
        }
    }

    /// <summary>
    /// Event to indicate KeyPress
    /// </summary>
    public class ServerEventKeyPress : ServerEvent
    {
        private String key;

        public ServerEventKeyPress(String key, bool isUserEnabledAtEvent, bool reportToDME)
            : base("KeyPress", false, true, isUserEnabledAtEvent, reportToDME)
        {
            this.key = key;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // One property keyed by the event Name "KeyPress" with the key text as value, sent as
            // JobResponseProperties without an event name.
            Property[] properties = new Property[] {
                new PropertyStringValue( Name, key ) };

            return new JobResponseProperties(JobTag.CreateErrorTag(), properties);
        }
    }

    /// <summary>
    /// Event to report changes of live stream state
    /// </summary>
    public class ServerEventLiveStreamStateChanged : ServerEvent
    {
        bool _Connected;
        /// <summary>
        /// The -1 initialiser is always replaced by the constructor argument.
        /// </summary>
        int _Port = -1;

        public ServerEventLiveStreamStateChanged(bool connected, int port, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZLiveStreamStateChanged", false, false, isUserEnabledAtEvent, reportToDME)
        {
            _Connected = connected;
            _Port = port;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // The connection flag is sent as a number, 1 for connected and 0 otherwise, not as a
            // "True"/"False" string like the illumination events; tag 861.
            Property[] properties = new Property[] {
                new PropertyNumericValue( "Connected", _Connected ? 1 : 0 ),
                new PropertyNumericValue( "Port", _Port )
            };
            return new JobResponseEventProperties(JobTag.CreateEventTag(861), Name, properties);
        }
    }

    /// <summary>
    /// A ServerEvent to fire a measure.
    /// </summary>
    public class ServerEventPtMeas : ServerEvent
    {
        private CMMMeasPoint position;

        public ServerEventPtMeas(CMMMeasPoint position, bool isUserEnabledAtEvent, bool reportToDME)
            : base("PtMeas", false, true, isUserEnabledAtEvent, reportToDME)
        {
            this.position = position;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            // Reads the same storage key as ServerEventGoTo with the same direct cast, so both
            // events share one configured property set.
            CMMMeasPointPropertyId[] propertiesToUse =
                (CMMMeasPointPropertyId[])informationStorage["PtMeasPositionProperties"];

            // Fall back to x, y, z to remain behaviour for case no property is defined in uxml
            if (propertiesToUse == null || propertiesToUse.Length == 0)
                propertiesToUse = new CMMMeasPointPropertyId[] { CMMMeasPointPropertyId.X, CMMMeasPointPropertyId.Y, CMMMeasPointPropertyId.Z };

            // With no stored ids the response holds X, Y and Z under the event Name "PtMeas", with
            // a tag from CreateErrorTag.
            return position.GetPropertiesResponse(JobTag.CreateErrorTag(), propertiesToUse, Name);
        }

        public CMMMeasPoint Position { get { return this.position; } }
    }
}
