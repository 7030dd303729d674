/*
 * Signature for running a job with its job and tool execution contexts.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public delegate void JobExecuteDelegate(Job job, IJobExecutionContext executionContext, IToolExecutionContext toolExecutionContext);
	
}
