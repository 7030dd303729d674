/*
 * Creates and caches one WorkItem per Executable, so dependencies and children that name the same
 * executable share one item and its completion state. It also holds the engine that items schedule
 * their work through.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Threading.Legacy
{
    internal sealed class WorkItemFactory
    {
        private readonly Engine _Engine;
        private readonly ConcurrentDictionary<Executable, WorkItem> _WorkItems
            = new ConcurrentDictionary<Executable, WorkItem>();

        public WorkItemFactory(Engine engine)
        {
            _Engine = engine;
        }

        public Engine Engine => _Engine;

        private IEnumerable<WorkItem> WorkItems
        {
            get
            {
                foreach (WorkItem item in _WorkItems.Values)
                    yield return item;
            }
        }

        private IEnumerable<WorkItem> GroupedByStatus
        {
            get
            {
                // Yields items that share a state next to each other, with the groups in
                // first-seen order.
                foreach (var grouping in _WorkItems.Values.GroupBy(item => item.State))
                    foreach (WorkItem item in grouping)
                        yield return item;
            }
        }

        private IEnumerable<WorkItem> WaitingItems
        {
            get
            {
                // Yields every item whose state is anything other than Completed.
                foreach (WorkItem item in _WorkItems.Values.Where(item => item.State != EExecutionState.Completed))
                    yield return item;
            }
        }

        public WorkItem Create(Executable executable)
        {
            // GetOrAdd returns the single stored item even when concurrent callers race and
            // CreateCore runs more than once.
            return _WorkItems.GetOrAdd(executable, CreateCore);
        }

        private WorkItem CreateCore(Executable executable)
        {
            return new WorkItem(executable, this);
        }
    }
}
