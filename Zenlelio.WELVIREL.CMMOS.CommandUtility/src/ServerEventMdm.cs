/*
 * Base MDM server event: each instance gets its given name, fixed flags true, false, true, true
 * and a new role list holding only UR_MDM.
 */
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ServerEventMdm : ServerEvent
    {
        public ServerEventMdm(string name) : base(name, true, false, true, true, new List<UsageRoles>() { UsageRoles.UR_MDM })
        {
        }

        /// <summary>
        /// Fallback response for subclasses without an override: tag 1111 with a single Name
        /// property carrying the event name.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyStringValue("Name", Name),
            };
            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, props);
        }
    }
}
