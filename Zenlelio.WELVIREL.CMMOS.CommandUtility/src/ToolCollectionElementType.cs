/*
 * Marks an element as a collection (0) or a single tool (1).
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum ToolCollectionElementType
    {
        Collection = 0,
        Tool = 1
    }
}
