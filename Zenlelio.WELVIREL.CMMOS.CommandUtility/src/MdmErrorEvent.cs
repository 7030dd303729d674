/*
 * Publishes a path as an MDM event named CZExtendedLogging.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class MdmErrorEvent : ServerEventMdm
    {
        private readonly string _path;
        public MdmErrorEvent(string path) : base("CZExtendedLogging")
        {
            _path = path;
        }

        /// <summary>
        /// Replaces the base Name property with one line-value property holding the path, still
        /// under event tag 1111.
        /// </summary>
        protected override JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
        {
            var props = new[]
            {
                new PropertyLineValue(_path),
            };
            return new JobResponseEventProperties(JobTag.CreateEventTag(1111), Name, props);
        }
    }
}
