/*
 * Item for selection handling that exposes a single read-only Caption string.
 */
namespace Zenlelio.WELVIREL.Messaging
{
    public interface ISelectionHandlerItem
    {
        string Caption { get; }
    }
}
