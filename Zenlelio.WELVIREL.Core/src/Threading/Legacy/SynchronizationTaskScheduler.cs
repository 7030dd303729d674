/*
 * Runs each task by posting it to one SynchronizationContext. FutureExtensions uses it for
 * continuations that must run on that context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal sealed class SynchronizationTaskScheduler : TaskScheduler
    {
        private readonly SynchronizationContext _SynchronizationContext;

        public SynchronizationTaskScheduler(SynchronizationContext context)
        {
            _SynchronizationContext = context;
        }

        public override int MaximumConcurrencyLevel
        {
            // Reports a concurrency level of 1 to consumers of the scheduler.
            get { return 1; }
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            // Posted tasks are not tracked, so none are reported.
            return Enumerable.Empty<Task>();
        }

        protected override void QueueTask(Task task)
        {
            _SynchronizationContext.Post(state =>
             {
                 TryExecuteTask((Task)state);
             }, task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Inline execution is allowed only when the caller already runs on the target context;
            // otherwise the task waits for its post.
            return SynchronizationContext.Current == _SynchronizationContext && TryExecuteTask(task);
        }
    }
}
