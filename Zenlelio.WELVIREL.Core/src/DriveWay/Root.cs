/*
 * Node without a parent, at level 0, holding the given loop detector.
 */
using Zenlelio.WELVIREL.DriveWay;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Root class.
    /// </summary>
    public abstract class Root : Node
    {
        public Root(BitField loopdetector) : base(null, loopdetector)
        {
        }
    }
}
