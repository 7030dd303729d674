/*
 * Adapts an existing Task or Task<TResult> into the Future types by handing it to the base classes
 * through the Task or ResultTask property they read.
 */
using System.Threading.Tasks;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal sealed class TaskFuture : Future
    {
        private Task _Task;

        public TaskFuture(Task task)
        {
            _Task = task;
        }

        protected override Task Task
        {
            get { return _Task; }
        }
    }

    internal sealed class TaskFuture<TResult> : Future<TResult>
    {
        private Task<TResult> _Task;

        public TaskFuture(Task<TResult> task)
        {
            _Task = task;
        }

        protected override Task<TResult> ResultTask
        {
            get { return _Task; }
        }
    }
}
