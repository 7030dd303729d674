/*
 * Queue contract to add items, view or remove the next one, or attempt removal with a bool
 * reporting success.
 */
namespace Zenlelio.WELVIREL.Collections
{
    public interface IPriorityQueue<T>
    {                
        void Enqueue(T item);
        T Peek();
        T Dequeue();
        bool TryDequeue(out T item);        
    }
}
