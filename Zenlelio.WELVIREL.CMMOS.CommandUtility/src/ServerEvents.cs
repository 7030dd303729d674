using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
	/// A collection of predefined events which can be used in all 
	/// CMM Web Server project and/or Offline Program.
	/// </summary>
	/// <remarks>
	/// To add a new event you need to create a new instance of the ServerEvent class 
	///	in the Global class file of your project.
	/// </remarks>
	public abstract class ServerEvent
	{
        /// <summary>
        /// If this list is changed outside of the constructor then also change the property of the same name!
        /// </summary>
        internal List<UsageRoles> _sendToUsageRoles;

        /// <summary>
        /// Constructor for generic event
        /// </summary>
        /// <param name="name">event name. Should be unique because it will be reported to the DME Server with this name.</param>
        /// <param name="isCZSpecialEvent">is event special for the manufacturer? yes or no</param>
        /// <param name="reportOnlyIfUserEnabled">should event be reported only if user enabled it in the offline program UI?</param>
        /// <param name="isUserEnabledAtEvent">is this event enabled by a user in the offline program UI?</param>
        /// <param name="reportToDME">should event be reported to the DME Server?</param>
        public ServerEvent( string name, bool isCZSpecialEvent, bool reportOnlyIfUserEnabled, 
                            bool isUserEnabledAtEvent, bool reportToDME )
            :this( name, isCZSpecialEvent, reportOnlyIfUserEnabled, isUserEnabledAtEvent, reportToDME, null)
        {
        }

        /// <summary>
        /// Constructor for generic event
        /// </summary>
        /// <param name="name">event name. Should be unique because it will be reported to the DME Server with this name.</param>
        /// <param name="isCZSpecialEvent">is event special for the manufacturer? yes or no</param>
        /// <param name="reportOnlyIfUserEnabled">should event be reported only if user enabled it in the offline program UI?</param>
        /// <param name="isUserEnabledAtEvent">is this event enabled by a user in the offline program UI?</param>
        /// <param name="reportToDME">should event be reported to the DME Server?</param>
        /// <param name="usageRoles">reference to a list of UsageRoles for which the event should be send, if null then all UsageRoles are used</param>
        public ServerEvent( string name, bool isCZSpecialEvent, bool reportOnlyIfUserEnabled, 
                            bool isUserEnabledAtEvent, bool reportToDME, List<UsageRoles> usageRoles )
		{
			this.name = name;
			this.isCZSpecialEvent = isCZSpecialEvent;
			this.reportOnlyIfUserEnabled = reportOnlyIfUserEnabled;
			this.isUserEnabledAtEvent = isUserEnabledAtEvent;
			this.reportToDME = reportToDME;

            // A null list means all roles, filled from every defined enum value at construction
            // time.
            if ( usageRoles == null )
            {
                _sendToUsageRoles = new List<UsageRoles>();
                foreach ( UsageRoles ur in Enum.GetValues( typeof( UsageRoles ) ) )
                {
                    _sendToUsageRoles.Add( ur );
                }
            }
            else
            {   // set a reference to the given list!!!
                // The caller's list is kept by reference, so later changes to it change the roles
                // this event is sent to.
                _sendToUsageRoles = usageRoles;
            }
        }

        /// <summary>
        /// SendToUsageRoles
        /// </summary>
        public List<UsageRoles> SendToUsageRoles
        {
            get
            {
                return _sendToUsageRoles;
            }
        }

		/// <summary>
		/// Name of the event
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}

		/// <summary>
        /// Is this event special for the manufacturer?
		/// </summary>
		public bool IsCZSpecialEvent
		{
			get
			{
				return this.isCZSpecialEvent;
			}
		}
		
        /// <summary>
        /// Should event be reported only if user enabled it in the offline program UI?
        /// </summary>
		public bool ReportOnlyIfUserEnabled
		{
			get
			{
				return this.reportOnlyIfUserEnabled;
			}
		}
		
        /// <summary>
        /// Is this event enabled by a user in the offline program UI?
        /// </summary>
		public bool IsUserEnabledAtEvent
		{
			get
			{
				return this.isUserEnabledAtEvent;
			}
		}
		
        /// <summary>
        /// Should event be reported to the DME Server?
        /// </summary>
		public bool ReportToDME
		{
			get
			{
				return this.reportToDME;
			}
		}

		/// <summary>
		/// Returns the job response which reports the event data to the DME Server
		/// </summary>
		public JobResponse Response
		{
			// Stays null until InitResponse has been called.
			get
			{
				return this.response;
			}
		}

		/// <summary>
		/// Initializes the response
		/// </summary>
		/// <param name="informationStorage"></param>
		public void InitResponse( IJobExecutionInformationStorage informationStorage )
		{
			this.response = this.CreateResponse( informationStorage );
		}

		/// <summary>
		/// The hook used to create a JobResponse containing the event information which will reported to DME Server.
		/// </summary>
		/// <returns></returns>
		protected abstract JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage);

		/// <summary>
		/// Internal storages
		/// </summary>
		string name;

		bool isCZSpecialEvent;
		bool reportOnlyIfUserEnabled;
		bool isUserEnabledAtEvent;
		bool reportToDME;
		JobResponse response;

    }
    
     /// <summary>
    /// Generic serveventeventargs
    /// </summary>
    public class ServerEventEventArgs : EventArgs
    {
        private ServerEvent serverEvent;
        /// <summary>
        /// Constructor for the ServerEventEventArgs which take the 
        /// ServerEvent as parameter.
        /// </summary>
        /// <param name="serverEvent"></param>
        public ServerEventEventArgs(ServerEvent serverEvent)
        {
            this.serverEvent = serverEvent;
        }

        /// <summary>
        /// The ServerEvent
        /// </summary>
        public ServerEvent ServerEvent
        {
            get { return serverEvent; }
        }
    }
    
    /// <summary>
    /// A generic class for eventhandling
    /// </summary>
    public class ServerEventHandlerEventArgs : ServerEventEventArgs
    {
        /// <summary>
        /// False until a handler sets it; handlers can read it to see whether an earlier one
        /// already acted.
        /// </summary>
        private bool handled;
        /// <summary>
        /// Constructor for the ServerEventEventArgs which take the 
        /// ServerEvent as parameter.
        /// </summary>
        public ServerEventHandlerEventArgs(ServerEvent serverEvent) : base(serverEvent)
        {
        }

        /// <summary>
        /// The handled state. Handler should set this to true if they did something.
        /// </summary>
        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
    }

    /// <summary>
    /// Class holding the information for CZServiceIsAuthenticated event.
    /// </summary>
    public class ServerEventCZServiceIsAuthenticated : ServerEvent
    {
        /// <summary>
        /// A predefined event tag number in order to be compatible with different applications
        /// </summary>
        public static readonly int eventTagNo = 1234;
        /// <summary>
        /// Reported through the event tag held in eventTagNo, so receivers can match it by that
        /// number.
        /// </summary>
        private bool _serviceIsAuthenticated;        

        /// <summary>
        /// Construct the ServerEvent
        /// </summary>
        /// <param name="serviceIsAuthenticated"></param>        
        public ServerEventCZServiceIsAuthenticated( bool serviceIsAuthenticated )
                                        : base( "CZServiceIsAuthenticated", true,
                                                        false, true, true)
        {
            _serviceIsAuthenticated = serviceIsAuthenticated;
        }
        
        /// <summary>
        /// Create BookEvent Response for this CYTEZA event.
        /// </summary>
        /// <returns>the response object</returns>
        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            // Reported as a numeric property carrying the authentication flag, under this event's
            // name.
            Property[] props = new Property[] { new PropertyNumericValue( this.Name, _serviceIsAuthenticated ) };
            return new JobResponseProperties( JobTag.CreateEventTag( eventTagNo ), props );
        }
    }
    
    /// <summary>
    /// Event which indicates that CMM connection has changed.
    /// </summary>
    public class ServerEventCZCMMConnectionStatusChanged : ServerEvent
    {
        private bool _IsCMMConnected;
        /// <summary>
        /// Default constructor and parameter to initialize the CMMConnectionStatusChanged event.
        /// </summary>
        /// <param name="isConnected"></param>
        /// <param name="isUserEnabledAtEvent"></param>
        /// <param name="reportToDME"></param>
        public ServerEventCZCMMConnectionStatusChanged( bool isConnected, bool isUserEnabledAtEvent, bool reportToDME )
            : base( "CZCMMConnectionStatusChanged", true, false, isUserEnabledAtEvent, reportToDME )
        {
            _IsCMMConnected = isConnected;
        }

        /// <summary>
        /// Create BookEvent Response for CYTEZA event CMMConnectionStatusChanged.
        /// </summary>
        /// <returns>the response object</returns>
        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            // The connection flag is sent as 1.0 or 0, since the property holds a number.
            double connected = 0;
            if ( _IsCMMConnected )
            {
                connected = 1.0;
            }

            Property[] props = new Property[] { new PropertyNumericValue( this.Name, connected ) };
            // Shares event tag 9677 with the homed and drives events, so receivers must tell them
            // apart by property name.
            return new JobResponseProperties( JobTag.CreateEventTag( 9677 ), props );
        }
    }

    /// <summary>
    /// Event which indicates that probing has turned on/off.
    /// </summary>
    public class ServerEventCZProbingOnOff : ServerEvent
    {
        private bool _ProbingIsOn;

        /// <summary>
        /// Default constructor and parameter to initialize the ProbingOnOff event.
        /// </summary>
        /// <param name="on"></param>
        /// <param name="isUserEnabledAtEvent"></param>
        /// <param name="reportToDME"></param>
        public ServerEventCZProbingOnOff( bool on, bool isUserEnabledAtEvent, bool reportToDME )
            : base("CZProbingOnOffChanged",
                true,
                false,
                isUserEnabledAtEvent,
                reportToDME )
        {
            _ProbingIsOn = on;
        }

        /// <summary>
        /// Create BookEvent Response for this CYTEZA event.
        /// </summary>
        /// <returns>the response object</returns>
        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            // Unlike the other events, this one is sent with an error tag instead of an event tag.
            Property[] props = new Property[] { new PropertyNumericValue( this.Name, _ProbingIsOn ? 1 : 0 ) };
            return new JobResponseProperties(JobTag.CreateErrorTag(), props);
        }
    }

    /// <summary>
    /// Event which indicates that CMM status has been homed or lost homed.
    /// </summary>
    public class ServerEventCZCMMIsHomed : ServerEvent
    {
        private bool _CMMIsHomed;

        /// <summary>
        /// Default constructor and parameter to initialize the CMMIsHomed event.
        /// </summary>
        /// <param name="cmmIsHomed"></param>
        /// <param name="isUserEnabledAtEvent"></param>
        /// <param name="reportToDME"></param>
        public ServerEventCZCMMIsHomed( bool cmmIsHomed, bool isUserEnabledAtEvent, bool reportToDME )
            : base( "CZCMMIsHomed", true, false, isUserEnabledAtEvent, reportToDME,
                new List<UsageRoles>() { UsageRoles.Autonomous } )
        {
            _CMMIsHomed = cmmIsHomed;
        }

        /// <summary>
        /// Create BookEvent Response for CYTEZA event CZCMMIsHomed.
        /// </summary>
        /// <returns>the response object</returns>
        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            double CMMIsHomed = 0;
            if ( _CMMIsHomed )
            {
                CMMIsHomed = 1.0;
            }
            // The homed flag is sent as 1.0 or 0 under this event's name.
            Property[] props = new Property[] { new PropertyNumericValue( this.Name, CMMIsHomed ) };
            return new JobResponseProperties( JobTag.CreateEventTag( 9677 ), props );
        }
    }

    /// <summary>
    /// Event which indicates that configuration management has updated some parameter (Base/Service config)
    /// </summary>
    public sealed class ServerEventCZConfigManagementStatusChanged : ServerEvent
    {
        private bool _Status;

        /// <summary>
        /// Default constructor and parameter to initialize the ConfigManagementStatusChanged event.
        /// </summary>
        /// <param name="status"></param>
        public ServerEventCZConfigManagementStatusChanged( bool status )
            : base( "CZConfigManagementStatusChanged", true, true, true, true )
        {
            _Status = status;
        }

        /// <summary>
        /// Create BookEvent Response for CYTEZA event CZConfigManagementStatusChanged.
        /// </summary>
        /// <returns>the response object</returns>
        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            List<Property> props = new List<Property>();
            // Sent as a boolean property named "Start" inside an event response that carries the
            // event name, not as a number named after the event.
            props.Add( new PropertyBoolValue( "Start", _Status ) );
            return new JobResponseEventProperties( JobTag.CreateEventTag( 2222 ), Name, props.ToArray() );
        }
    }

    /// <summary>
    /// Event which indicates that the drives have been switched on or off.
    /// </summary>
    public class ServerEventCZDrivesAreOn : ServerEvent
    {
        private bool _DrivesAreOn;

        /// <summary>
        /// Default constructor and parameter to initialize the DrivesAreOn event.
        /// </summary>
        /// <param name="drivesAreOn"></param>
        /// <param name="isUserEnabledAtEvent"></param>
        /// <param name="reportToDME"></param>
        public ServerEventCZDrivesAreOn( bool drivesAreOn, bool isUserEnabledAtEvent, bool reportToDME )
            : base( "CZDrivesAreOn", true, false, isUserEnabledAtEvent, reportToDME,
                new List<UsageRoles>() { UsageRoles.Autonomous } )
        {
            _DrivesAreOn = drivesAreOn;
        }

        /// <summary>
        /// Create BookEvent Response for CYTEZA event CZDrivesAreOn.
        /// </summary>
        /// <returns>the response object</returns>
        protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
        {
            double DrivesAreOn = 0;
            if ( _DrivesAreOn )
            {
                DrivesAreOn = 1.0;
            }
            // The drives flag is sent as 1.0 or 0 under this event's name.
            Property[] props = new Property[] { new PropertyNumericValue( this.Name, DrivesAreOn ) };
            return new JobResponseProperties( JobTag.CreateEventTag( 9677 ), props );
        }
    }  

}
