/*
 * Defines eight server events for tool and user state changes, each deriving directly from
 * ServerEvent rather than ServerEventMdm. Every constructor passes a fixed event name and two
 * fixed flags to the base, and forwards isUserEnabledAtEvent and reportToDME from the caller.
 * CreateResponse wraps the stored value in property objects. Most classes key the property by the
 * event Name and use a plain JobResponseProperties, while ToolRename and CZZoomChanged use named
 * keys in JobResponseEventProperties. All use CreateErrorTag except UserInteractionEnabled, which
 * uses event tag 6789.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Event CZToolAligned; its first fixed flag is true, whereas ToolDeleted and ToolQualified
    /// pass false there.
    /// </summary>
    public class ServerEventToolAligned : ServerEvent
    {
        string toolName;

        public ServerEventToolAligned(string toolName, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZToolAligned",true, false, isUserEnabledAtEvent, reportToDME)
        {
            this.toolName = toolName;
        }

        /// <summary>
        /// The property key is the event name, so a tool named T1 yields the key CZToolAligned with
        /// the value T1.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyStringValue(Name, toolName),
            };
            return new JobResponseProperties(JobTag.CreateErrorTag(), props);
        }
    }


    public class ServerEventToolDeleted : ServerEvent
    {
        string toolName;

        public ServerEventToolDeleted(string toolName, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZToolDeleted", false, false, isUserEnabledAtEvent, reportToDME)
        {
            this.toolName = toolName;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyStringValue(Name, toolName),
            };
            return new JobResponseProperties(JobTag.CreateErrorTag(), props);
        }
    }


    public class ServerEventToolMounted : ServerEvent
    {
        /// <summary>
        /// Passed as is to PropertyNumericValue, with the event name CZToolMounted as the key.
        /// </summary>
        bool toolMounted;

        public ServerEventToolMounted(bool toolMounted, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZToolMounted",true, false, isUserEnabledAtEvent, reportToDME)
        {
            this.toolMounted = toolMounted;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyNumericValue(Name, toolMounted),
            };
            return new JobResponseProperties(JobTag.CreateErrorTag(), props);
        }
    }


    public class ServerEventToolQualified : ServerEvent
    {
        string toolName;

        public ServerEventToolQualified(string toolName, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZToolQualified", false, false, isUserEnabledAtEvent, reportToDME)
        {
            this.toolName = toolName;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyStringValue(Name, toolName),
            };
            return new JobResponseProperties(JobTag.CreateErrorTag(), props);
        }
    }


    public class ServerEventToolRename : ServerEvent
    {
        string oldToolName;
        string newToolName;

        /// <summary>
        /// toolNames[0] is the old name and toolNames[1] the new one. An array shorter than two
        /// throws IndexOutOfRangeException, and any further elements are ignored.
        /// </summary>
        public ServerEventToolRename(string[] toolNames, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZToolRename", false, false, isUserEnabledAtEvent, reportToDME)
        {
            oldToolName = toolNames[0];
            newToolName = toolNames[1];
        }

        /// <summary>
        /// Unlike the single-value tool events, this builds an event-properties response that
        /// carries the event name plus the OldName and NewName keys.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyStringValue("OldName", oldToolName),
                new PropertyStringValue("NewName", newToolName)
            };
            return new JobResponseEventProperties(JobTag.CreateErrorTag(), Name, props);
        }
    }


    public class ServerEventUserInteractionEnabled : ServerEvent
    {
        bool userInteractionEnabled;

        public ServerEventUserInteractionEnabled(bool userInteractionEnabled, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZUserInteractionEnabled", true, false, isUserEnabledAtEvent, reportToDME)
        {
            this.userInteractionEnabled = userInteractionEnabled;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyNumericValue(Name, userInteractionEnabled),
            };
            // Event tag 6789 sets this response apart from the other events here, which all use
            // the error tag.
            return new JobResponseProperties(JobTag.CreateEventTag(6789), props);
        }
    }


    public class ServerEventUserEnabled : ServerEvent
    {
        bool userEnabled;

        public ServerEventUserEnabled(bool userEnabled, bool isUserEnabledAtEvent, bool reportToDME)
            : base("CZUserEnabled", true, false, isUserEnabledAtEvent, reportToDME)
        {
            this.userEnabled = userEnabled;
        }

        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyNumericValue(Name, userEnabled),
            };
            return new JobResponseProperties(JobTag.CreateErrorTag(), props);
        }
    }

    /// <summary>
    /// Event ServerEventZoomChanged is the only one here that passes true as the second fixed flag.
    /// The zoom value stays readable through ZoomValue after construction.
    /// </summary>
    public class ServerEventCZZoomChanged : ServerEvent
    {
        public double ZoomValue { get; private set; }

        public ServerEventCZZoomChanged(double zoomValue, bool isUserEnabledAtEvent, bool reportToDME)
            : base("ServerEventZoomChanged", false, true, isUserEnabledAtEvent, reportToDME)
        {
            this.ZoomValue = zoomValue;
        }

        /// <summary>
        /// Sends ZoomValue under the key ZoomValue inside an event-properties response named after
        /// the event.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyNumericValue("ZoomValue", ZoomValue),
            };
            return new JobResponseEventProperties(JobTag.CreateErrorTag(), Name, props);
        }
    }
}
