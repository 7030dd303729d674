/*
 * Indexer by string key over untyped values kept for a job.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public interface IJobExecutionInformationStorage
    {
        object this[string key] { get; set; }
    }
}
